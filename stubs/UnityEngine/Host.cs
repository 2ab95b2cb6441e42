// Stand-in for the Unity engine, not Unity itself: the engine's part of a run. Host registers the levels (built
// in code: no scene files), loads one and runs a frame with that frame's input, calling the scripts' messages
// by name as the engine does. Application, PlayerPrefs, Input, Screen and Time are what the scripts read of it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static float time;
        internal static readonly List<string> levelNames = new List<string>();
        private static readonly List<Action> levels = new List<Action>();
        internal static int nextLevel = -1;
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool quit { get; internal set; }

        // registers a level under its name and tells its index
        public static int Level(string name, Action build)
        {
            int index = levelNames.IndexOf(name);
            if (index >= 0)
            {
                levels[index] = build;
                return index;
            }
            levelNames.Add(name);
            levels.Add(build);
            return levels.Count - 1;
        }

        public static void Load(int index)
        {
            objects.Clear();
            contacts.Clear();
            quit = false;
            Application.loadedLevel = index;
            levels[index]();
        }

        // a prefab is kept outside the level: never found, updated or hit, only copied
        public static GameObject Prefab(GameObject prefab)
        {
            Remove(prefab);
            return prefab;
        }

        private static void Remove(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform.children)
                Remove(child.gameObject);
        }

        // one frame: Main and Start before a behaviour's first Update or contact, Update, contacts, then what was
        // destroyed goes and a level asked for loads. Tells whether a level loaded.
        public static bool Frame(float deltaTime, Vector3 mousePosition, bool button0, bool button1)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Input.mousePosition = mousePosition;
            Input.buttons[0] = button0;
            Input.buttons[1] = button1;
            Dictionary<Collider, Vector3> stood = new Dictionary<Collider, Vector3>();
            foreach (Collider box in Object.FindObjectsOfType<Collider>())
                stood[box] = box.transform.position;
            MonoBehaviour[] behaviours = Behaviours(objects);
            Begin(behaviours);
            foreach (MonoBehaviour b in behaviours)
                if (b.enabled && b.started && b && b.gameObject)
                    Send(b, "Update");
            Begin(Behaviours(objects)); // what this frame made is started before its first contact
            Touch(stood);
            foreach (GameObject o in objects.ToArray())
            {
                if (o.destroyAt <= time)
                    Destroyed(o);
                else
                    o.components.RemoveAll(c => c.destroyed = c.destroyAt <= time);
            }
            if (nextLevel < 0)
                return false;
            Load(nextLevel);
            nextLevel = -1;
            return true;
        }

        private static void Begin(MonoBehaviour[] behaviours)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.enabled && !b.started && b.gameObject)
                {
                    b.started = true;
                    Send(b, "Main");
                    Send(b, "Start");
                }
            }
        }

        private static void Destroyed(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (Component c in o.components)
                c.destroyed = true;
            foreach (Transform child in o.transform.children)
                Destroyed(child.gameObject);
        }

        // boxes that begin to overlap get OnCollisionEnter, or OnTriggerEnter where one is a trigger; two solid
        // boxes don't pass through each other: what moved in this frame goes back where it stood
        private static void Touch(Dictionary<Collider, Vector3> stood)
        {
            Collider[] boxes = Object.FindObjectsOfType<Collider>();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            bool back = true;
            for (int pass = 0; back && pass < 4; pass++)
            {
                back = false;
                for (int i = 0; i < boxes.Length; i++)
                {
                    for (int j = i + 1; j < boxes.Length; j++)
                    {
                        Collider a = boxes[i], b = boxes[j];
                        Vector3 pa = a.transform.position, pb = b.transform.position;
                        if (!a || !b || !a.Overlaps(pa, b, pb))
                            continue;
                        bool first = touching.Add((a, b)) && !contacts.Contains((a, b));
                        if (a.isTrigger || b.isTrigger)
                        {
                            if (first)
                            {
                                SendAll(a.gameObject, "OnTriggerEnter", b);
                                SendAll(b.gameObject, "OnTriggerEnter", a);
                            }
                            continue;
                        }
                        if (first)
                        {
                            Vector3 point = (pa + a.center + pb + b.center) * 0.5f;
                            SendAll(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject, point));
                            SendAll(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject, point));
                        }
                        // one that moved goes back where it stood, on as few axes as keep the two apart
                        Vector3 sa, sb;
                        if (!stood.TryGetValue(a, out sa) || !stood.TryGetValue(b, out sb) || a.Overlaps(sa, b, sb))
                            continue;
                        if (!Back(a, sa, b) && !Back(b, sb, a))
                        {
                            a.transform.position = sa;
                            b.transform.position = sb;
                        }
                        back = true;
                    }
                }
            }
            contacts = touching;
        }

        private static bool Back(Collider box, Vector3 stood, Collider other)
        {
            Vector3 moved = box.transform.position;
            Vector3[] tries = { new Vector3(stood.x, moved.y, moved.z), new Vector3(moved.x, moved.y, stood.z), stood };
            foreach (Vector3 p in tries)
            {
                if (!box.Overlaps(p, other, other.transform.position))
                {
                    box.transform.position = p;
                    return true;
                }
            }
            return false;
        }

        private static MonoBehaviour[] Behaviours(List<GameObject> of)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject o in of)
                foreach (Component c in o.components)
                    if (c is MonoBehaviour)
                        found.Add((MonoBehaviour)c);
            return found.ToArray();
        }

        // to every behaviour of the object, enabled or not, as the engine does
        private static void SendAll(GameObject o, string message, object argument)
        {
            if (o)
                foreach (MonoBehaviour b in Behaviours(new List<GameObject> { o }))
                    Send(b, message, argument);
        }

        private static void Send(MonoBehaviour b, string message, params object[] arguments)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != arguments.Length)
                return;
            try
            {
                method.Invoke(b, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // the level loads at the end of the frame
        public static void LoadLevel(int index)
        {
            Host.nextLevel = index;
        }

        public static void LoadLevel(string name)
        {
            LoadLevel(Host.levelNames.IndexOf(name));
        }

        public static void Quit()
        {
            Host.quit = true;
        }
    }

    // kept for the life of the program
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Input
    {
        internal static readonly bool[] buttons = new bool[3];

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button)
        {
            return buttons[button];
        }
    }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 320;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
