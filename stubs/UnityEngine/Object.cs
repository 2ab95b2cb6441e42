// Stand-in for the Unity engine, not Unity itself: objects, components and behaviours, with only the members
// that the scripts in src/ and the start call. Host.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal float destroyAt = float.MaxValue;

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here: a component throws on this cast, unlike Unity,
            // which copies its object and returns the copied component.
            GameObject copy = ((GameObject)original).Copy(copies);
            // a field that points inside the copied object points at the copy
            foreach (Object behaviour in copies.Values)
            {
                for (Type type = behaviour.GetType(); behaviour is MonoBehaviour && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(behaviour) as Object;
                        if (value != null && copies.ContainsKey(value))
                            field.SetValue(behaviour, copies[value]);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            obj.destroyAt = Math.Min(obj.destroyAt, Host.time + t);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject o in Host.objects)
            {
                // Only the first matching component of each object is found, unlike Unity, which
                // returns every one.
                T c = o.GetComponent<T>();
                if (c)
                    found.Add(c);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as the tag, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public static GameObject Find(string name)
        {
            return Host.objects.Find(o => o.name == name);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T && c)
                    return (T)c;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls them inside AddComponent;
            // Host sends Main and Start later.
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component c in components)
            {
                if (c == transform)
                    continue;
                Component cc = (Component)c.Clone();
                cc.gameObject = copy;
                if (cc is MonoBehaviour)
                    ((MonoBehaviour)cc).started = false;
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copies).transform.Attach(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }
}
