// Stand-in for the Unity engine, not Unity itself: GUI elements, effects and the camera, as plain values with
// nothing drawn. A GUI element's position x, y are fractions of the screen; its pixelInset is in pixels.
namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            float x = transform.position.x * Screen.width + pixelInset.x;
            float y = transform.position.y * Screen.height + pixelInset.y;
            return screenPosition.x >= x && screenPosition.x <= x + pixelInset.width
                && screenPosition.y >= y && screenPosition.y <= y + pixelInset.height;
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Animation : Behaviour
    {
        private readonly System.Collections.Generic.List<string> clips = new System.Collections.Generic.List<string>();
        private string playing;

        public void AddClip(string name)
        {
            clips.Add(name);
        }

        public bool Play(string animation)
        {
            if (!clips.Contains(animation))
                return false;
            playing = animation;
            return true;
        }

        /// <summary>
        /// In this stub a played clip counts as playing until another is played, unlike Unity,
        /// which stops reporting a clip once it ends.
        /// </summary>
        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }

    // the camera on the object tagged "MainCamera"
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Any tagged camera is returned, even a disabled one, unlike Unity, which returns
                // the first enabled one.
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                    if (camera.gameObject.tag == "MainCamera")
                        return camera;
                return null;
            }
        }
    }
}
