// Stands in for the 3D engine, which can't be had here: the frame loop that the host (example/ and
// the tests) calls, and the engine's static services, with only the members that are called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    // The host's side of the engine: it builds scenes, feeds the finger and runs frames of 1/30 s.
    public static class Engine
    {
        /// <summary>
        /// Each frame is a fixed 1/30 s, whereas Unity's frame time varies with the machine.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public static Action<string> BuildScene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        private static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        internal static int frame;
        internal static string level;

        // A fresh engine: no scene, prefabs or prefs, and time 0.
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            frame = 0;
            level = null;
            BuildScene = null;
            Input.down = false;
            Resources.prefabs.Clear();
            PlayerPrefs.Open(null);
        }

        // Puts the finger down at a screen pixel, origin bottom-left.
        public static void Down(float x, float y)
        {
            Input.down = true;
            Input.pressed = true;
            Input.point = new Vector2(x, y);
        }

        public static void Up()
        {
            Input.down = false;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            {
                Engine.Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            Time.time = frame * FrameTime;
            foreach (AudioSource source in Live<AudioSource>())
            {
                source.Advance(FrameTime);
            }
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                // Only Start is called here; there is no Awake or OnEnable as in Unity.
                if (script.enabled && !script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                // Bodies move only by their velocity, with no gravity, drag or collisions, unlike
                // Unity, where a body falls by default.
                if (!body.isKinematic)
                {
                    body.transform.position += body.velocity * FrameTime;
                }
            }
            // Any two enabled overlapping boxes get OnTriggerEnter, with no isTrigger flag or
            // Rigidbody needed as in Unity, and there is no OnTriggerStay or OnTriggerExit.
            Engine.Triggers();
            Engine.Send("Update");
            Engine.Resume(false);
            // OnGUI runs once per frame here, whereas Unity may call it several times a frame,
            // once per GUI event.
            Engine.Send("OnGUI");
            Engine.Resume(true);
            Input.pressed = false;
            foreach (GameObject obj in doomed)
            {
                obj.Unlist(true);
            }
            doomed.Clear();
            if (level != null)
            {
                string name = level;
                level = null;
                foreach (GameObject obj in objects.ToArray())
                {
                    obj.Unlist(true);
                }
                routines.Clear();
                touching.Clear();
                Application.loadedLevelName = name;
                Engine.Log("LoadLevel " + name);
                BuildScene(name);
            }
        }

        internal static void Log(string text)
        {
            Console.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + text);
        }

        internal static List<T> Live<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject obj in objects.ToArray())
            {
                if (obj.activeInHierarchy)
                {
                    foreach (Component component in obj.components)
                    {
                        if (component is T)
                        {
                            found.Add((T) component);
                        }
                    }
                }
            }
            return found;
        }

        private static void Send(string methodName)
        {
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                if (script.enabled && script.started)
                {
                    script.Call(methodName);
                }
            }
        }

        // OnTriggerEnter goes to both objects when two enabled boxes begin to overlap.
        private static void Triggers()
        {
            List<Collider> colliders = Live<Collider>().FindAll(collider => collider.enabled);
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Transform a = colliders[i].transform;
                    Transform b = colliders[j].transform;
                    Vector3 distance = a.position - b.position;
                    Vector3 reach = (a.lossyScale + b.lossyScale) * 0.5f;
                    if ((Math.Abs(distance.x) < reach.x) && (Math.Abs(distance.y) < reach.y) && (Math.Abs(distance.z) < reach.z))
                    {
                        Tuple<Collider, Collider> pair = Tuple.Create(colliders[i], colliders[j]);
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            colliders[i].gameObject.SendMessage("OnTriggerEnter", colliders[j]);
                            colliders[j].gameObject.SendMessage("OnTriggerEnter", colliders[i]);
                        }
                    }
                }
            }
            touching = now;
        }

        // Resumes the routines whose wait is over: plain yields and WaitForSeconds from a later
        // frame, or WaitForEndOfFrame at the frame's end. A destroyed object's routines stop.
        private static void Resume(bool endOfFrame)
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner.gameObject)
                {
                    routines.Remove(routine);
                }
                else if ((routine.wait is WaitForEndOfFrame) == endOfFrame && (endOfFrame || ((routine.frame < frame) && (Time.time >= routine.until))))
                {
                    Engine.Step(routine);
                }
            }
        }

        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frame;
            routine.until = Time.time + ((routine.wait is WaitForSeconds) ? ((WaitForSeconds) routine.wait).seconds : 0f);
            if (!routines.Contains(routine))
            {
                routines.Add(routine);
            }
        }
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public object wait;
        public int frame;
        public float until;

        public Routine(MonoBehaviour owner, IEnumerator body)
        {
            this.owner = owner;
            this.body = body;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float realtimeSinceStartup
        {
            // This gives game time, whereas Unity gives the real clock since startup.
            get { return Time.time; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable fields here, whereas Unity's are read-only properties set by the
        /// display.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public static class Input
    {
        internal static bool down;
        internal static bool pressed;
        internal static Vector2 point;

        public static int touchCount
        {
            get { return Input.down ? 1 : 0; }
        }

        /// <summary>
        /// The button number is ignored, so any button reports the one finger.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return Input.down;
        }
    }

    public static class GUI
    {
        // True on the frame the finger comes down inside position; GUI y runs down from the top.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // Text and style are ignored and nothing is drawn. Unity's button reports a click when
            // the pointer is released over it, not when it is pressed.
            return Input.pressed && position.Contains(new Vector2(Input.point.x, Screen.height - Input.point.y));
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        // The scene is swapped at the end of the frame: every object goes and the host builds it.
        public static void LoadLevel(string name)
        {
            Engine.level = name;
        }

        // No browser here: the URL is printed.
        public static void OpenURL(string url)
        {
            Engine.Log("OpenURL " + url);
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // Registers a prefab for Load; it leaves the scene and takes no part in frames.
        public static void Add(string path, GameObject prefab)
        {
            prefab.Unlist(false);
            Resources.prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            GameObject prefab;
            Resources.prefabs.TryGetValue(path, out prefab);
            return prefab;
        }
    }

    public static class Random
    {
        private static System.Random numbers = new System.Random();

        public static int seed
        {
            set { Random.numbers = new System.Random(value); }
        }

        public static float value
        {
            // NextDouble never reaches 1, whereas Unity's value can be 1.
            get { return (float) Random.numbers.NextDouble(); }
        }
    }

    // Float and string prefs in memory, and kept in a file once the host opens one.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs = new Dictionary<string, object>();
        private static string file;

        public static void Open(string path)
        {
            PlayerPrefs.file = path;
            PlayerPrefs.prefs.Clear();
            if ((path != null) && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    PlayerPrefs.prefs[parts[0]] = (parts[1] == "f") ? (object) float.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
                }
            }
        }

        public static float GetFloat(string key)
        {
            object value = PlayerPrefs.Get(key);
            return (value is float) ? (float) value : 0f;
        }

        public static string GetString(string key)
        {
            return (PlayerPrefs.Get(key) as string) ?? string.Empty;
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.Set(key, value);
        }

        public static void DeleteAll()
        {
            PlayerPrefs.prefs.Clear();
            PlayerPrefs.Save();
            Engine.Log("PlayerPrefs.DeleteAll");
        }

        private static object Get(string key)
        {
            object value = null;
            if (!string.IsNullOrEmpty(key))
            {
                PlayerPrefs.prefs.TryGetValue(key, out value);
            }
            return value;
        }

        private static void Set(string key, object value)
        {
            PlayerPrefs.prefs[key] = value;
            // The file is rewritten on every set, whereas Unity writes prefs on Save or on quit.
            PlayerPrefs.Save();
            Engine.Log("PlayerPrefs " + key + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        private static void Save()
        {
            if (PlayerPrefs.file == null)
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pref in PlayerPrefs.prefs)
            {
                string kind = (pref.Value is float) ? "\tf\t" : "\ts\t";
                lines.Add(pref.Key + kind + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(PlayerPrefs.file, lines);
        }
    }
}
