// Stand-in for the Unity engine: time, input, camera, logging, saving, 2D colliders, and the Host,
// the frame loop a player would run: Start, Update, 2D contacts, destroys, then a pending scene load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 0.02f;

        public static float timeScale = 1f;
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds in this stub, scaled by timeScale for deltaTime;
        /// in Unity both follow real frame time.
        /// </summary>
        public static float deltaTime => Step * timeScale;
        public static float unscaledDeltaTime => Step;
    }

    public static class Input
    {
        internal static bool click;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button is ever down in this stub; Unity also reports the right and
            // middle buttons.
            return button == 0 && click;
        }
    }

    public class Camera : Component
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        // A screen point is measured in world units from the camera's centre.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Unity converts pixel coordinates through the camera's projection instead.
            return transform.position + position;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        static string path;

        public static string persistentDataPath
        {
            get
            {
                path ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
                Directory.CreateDirectory(path);
                return path;
            }
            set { path = value; }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            // System.Text.Json writes public fields and properties and skips private fields,
            // whereas Unity's JsonUtility writes private fields marked for serialization and not
            // properties.
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class Sprite : Object
    {
    }

    // A box centred on its object.
    public class Collider2D : Component
    {
        public Vector3 size = new Vector3(1, 1, 0);
        public bool isTrigger;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static string pendingScene;

        public static string ActiveScene { get; private set; }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // A GameObject kept out of the scene: never found, started or updated.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public static void LoadFirstScene(string name)
        {
            ActiveScene = name;
            scenes[name]();
        }

        // A left click at a screen point, seen by the next frame.
        public static void Click(float x, float y)
        {
            Input.click = true;
            Input.mousePosition = new Vector3(x, y, 0);
        }

        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            scenes.Clear();
            touching.Clear();
            pendingScene = null;
            ActiveScene = null;
            Time.timeScale = 1f;
            Input.click = false;
        }

        public static void Frame()
        {
            // An object made during the frame starts in the next one.
            List<GameObject> present = new List<GameObject>(objects);
            foreach (MonoBehaviour behaviour in Behaviours(present))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours(present))
            {
                if (behaviour.started)
                {
                    Send(behaviour, "Update");
                }
            }
            Contacts(present);
            Input.click = false;

            List<KeyValuePair<Object, float>> due = destroys;
            destroys = new List<KeyValuePair<Object, float>>();
            foreach (KeyValuePair<Object, float> pending in due)
            {
                if (pending.Value <= 0)
                {
                    Kill(pending.Key);
                }
                else
                {
                    destroys.Add(new KeyValuePair<Object, float>(pending.Key, pending.Value - Time.deltaTime));
                }
            }

            if (pendingScene != null)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.kept)
                    {
                        Kill(go);
                    }
                }
                destroys.RemoveAll(pending => pending.Key.Dead);
                ActiveScene = pendingScene;
                pendingScene = null;
                scenes[ActiveScene]();
            }
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
        }

        static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> list)
        {
            foreach (GameObject go in list)
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (go.activeInHierarchy && !behaviour.Dead)
                    {
                        yield return behaviour;
                    }
                }
            }
        }

        // Engine messages are private methods found by name.
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        // A pair that starts to overlap gets one message on each side: a trigger message if either is a trigger.
        static void Contacts(List<GameObject> present)
        {
            List<Collider2D> colliders = present.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Touch(a, b);
                            Touch(b, a);
                        }
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            // Boxes are compared axis-aligned from position and size alone, ignoring rotation and
            // scale, which Unity takes into account.
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        static void Touch(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (self.isTrigger || other.isTrigger)
                {
                    Send(behaviour, "OnTriggerEnter2D", other);
                }
                else
                {
                    Send(behaviour, "OnCollisionEnter2D", new Collision2D(other.gameObject));
                }
            }
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }
}
