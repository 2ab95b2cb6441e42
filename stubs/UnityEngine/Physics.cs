// Stand-in for the Unity engine, not Unity itself: a collider is an axis-aligned box on its object; rays and
// contacts are worked out between the boxes of the loaded level (Host.Frame sends the contact messages).
namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Vector3 at, Collider other, Vector3 otherAt)
        {
            Vector3 d = at + center - otherAt - other.center;
            Vector3 s = (size + other.size) * 0.5f;
            return System.Math.Abs(d.x) < s.x && System.Math.Abs(d.y) < s.y && System.Math.Abs(d.z) < s.z;
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        internal Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contacts = new ContactPoint[] { new ContactPoint { point = point } };
        }
    }

    public static class Physics
    {
        // the nearest solid box that the ray enters within maxDistance; a box that the origin stands in is left out
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            hitInfo.distance = float.MaxValue;
            foreach (Collider box in Object.FindObjectsOfType<Collider>())
            {
                // Triggers are always skipped here, while Unity's Raycast hits them unless
                // queriesHitTriggers is off.
                if (box.isTrigger)
                    continue;
                // The box ignores the object's rotation and scale; a Unity BoxCollider follows
                // both.
                Vector3 c = box.transform.position + box.center;
                float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z };
                float[] d = { direction.x, direction.y, direction.z };
                float[] h = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
                float enter = 0, leave = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= System.Math.Abs(o[i]) <= h[i];
                    if (d[i] == 0)
                    {
                        if (System.Math.Abs(o[i]) > h[i])
                            leave = -1;
                        continue;
                    }
                    float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    leave = System.Math.Min(leave, System.Math.Max(t1, t2));
                }
                if (inside || enter > leave || enter >= hitInfo.distance)
                    continue;
                hitInfo.distance = enter;
                hitInfo.point = origin + direction * enter;
                hitInfo.collider = box;
            }
            if (hitInfo.collider == null)
                hitInfo = new RaycastHit(); // as Unity leaves it on a miss: distance 0
            return hitInfo.collider != null;
        }
    }
}
