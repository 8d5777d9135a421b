// Stand-in for the Unity engine, which these machines lack and which is not rebuilt: its frame loop,
// scene loading, time, screen, input, saved settings and immediate-mode GUI, with only the members
// the scripts in src/ and the host in example/ call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The host's scene builders by scene name; LoadLevel runs one in a cleared scene.</summary>
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

        public static string loadedLevelName;

        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool quitting;

        static string pendingLevel;
        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void LoadLevel(string name) => pendingLevel = name;

        public static void Quit() => quitting = true;

        /// <summary>There is no browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        /// <summary>
        /// One frame of step seconds: Start where not yet run, FixedUpdate and collisions (not while time
        /// stands still), Update, coroutines, one OnGUI pass, then the pending Destroys and LoadLevel.
        /// </summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var objects = GameObject.All().ToList();
            var scripts = objects.SelectMany(obj => obj.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(script => !script.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            if (Time.timeScale > 0)
            {
                foreach (var script in scripts) Call(script, "FixedUpdate");
                Collide(objects);
            }
            foreach (var script in scripts) Call(script, "Update");
            foreach (var script in scripts)
            {
                foreach (var coroutine in script.coroutines.ToArray()) coroutine.Step();
                script.coroutines.RemoveAll(coroutine => coroutine.done);
            }
            GUI.drawn.Clear();
            foreach (var script in scripts) Call(script, "OnGUI");
            GUI.click = null;
            foreach (var obj in Object.destroyed)
            {
                GameObject.roots.Remove(obj);
                obj.transform.parent?.children.Remove(obj.transform);
            }
            Object.destroyed.Clear();
            if (pendingLevel == null) return;
            GameObject.roots.Clear();
            contacts.Clear();
            loadedLevelName = pendingLevel;
            pendingLevel = null;
            levels[loadedLevelName]();
        }

        /// <summary>
        /// Box colliders that overlap, one of them with a Rigidbody, send OnCollisionEnter, then
        /// OnCollisionStay each frame, and OnCollisionExit once apart, to the scripts of both.
        /// </summary>
        static void Collide(List<GameObject> objects)
        {
            var boxes = objects.Where(obj => obj.GetComponent<BoxCollider>() != null).ToList();
            var touching = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].rigidbody != null || boxes[j].rigidbody != null) && Overlap(boxes[i].transform, boxes[j].transform))
                        touching.Add((boxes[i], boxes[j]));
            foreach (var pair in touching) Message(pair, contacts.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter");
            foreach (var pair in contacts.Except(touching)) Message(pair, "OnCollisionExit");
            contacts = touching;
        }

        static bool Overlap(Transform a, Transform b)
        {
            Vector3 apart = a.position - b.position, reach = (a.localScale + b.localScale) / 2;
            return Math.Abs(apart.x) < reach.x && Math.Abs(apart.y) < reach.y && Math.Abs(apart.z) < reach.z;
        }

        static void Message((GameObject a, GameObject b) pair, string method)
        {
            foreach (var script in pair.a.components.OfType<MonoBehaviour>()) Call(script, method, new Collision(pair.b));
            foreach (var script in pair.b.components.OfType<MonoBehaviour>()) Call(script, method, new Collision(pair.a));
        }

        /// <summary>Calls a script's method by name, private ones too, if it has one.</summary>
        internal static void Call(object script, string name, params object[] args)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public static class Time
    {
        /// <summary>deltaTime is the frame's step times timeScale; time adds it up.</summary>
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 850, height = 480;
    }

    public struct Touch
    {
        /// <summary>In pixels from the bottom-left corner.</summary>
        public Vector2 position;
    }

    public static class Input
    {
        /// <summary>What the host holds down: key names and touches.</summary>
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKey(string name) => keys.Contains(name);

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class SystemInfo
    {
        public static string operatingSystem = Environment.OSVersion.VersionString;
    }

    /// <summary>Whole numbers saved by key, one "key=value" a line in a plain file, so they outlive the program.</summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";

        static Dictionary<string, int> Load() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        /// <summary>0 for a key never saved.</summary>
        public static int GetInt(string key) => Load().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var saved = Load();
            saved[key] = value;
            File.WriteAllLines(path, saved.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    /// <summary>Records what each OnGUI pass draws (rects from the top-left corner) for the host to print.</summary>
    public static class GUI
    {
        public static readonly List<(string kind, string text, Rect rect, int fontSize)> drawn = new List<(string, string, Rect, int)>();

        /// <summary>The host's click for the next pass, from the top-left corner.</summary>
        public static Vector2? click;

        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(("label", text, position, style.fontSize));

        public static void Box(Rect position, string text, GUIStyle style) => drawn.Add(("box", text, position, style.fontSize));

        /// <summary>True in the pass where the host's click lies inside the button.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(("button", text, position, style.fontSize));
            return click.HasValue && position.Contains(click.Value);
        }
    }
}
