// Stand-in for the engine, which these machines lack: only the members that src/ and Program.cs
// call, with their plainest behaviour. Engine is the host's frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        GameObject root => this as GameObject ?? ((Component)this).gameObject;

        static bool Gone(Object o) => o is null || o.root.destroyed;

        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) { Engine.dying.Add(obj.root); }

        public static void DontDestroyOnLoad(Object target) { target.root.kept = true; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            foreach (Component c in original.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Engine.objects.Add(copy);
            Engine.Send(copy, "Awake");
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();
        public bool activeSelf = true;
        internal bool destroyed, kept, visible;

        public GameObject(string name) { this.name = name; }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SetActive(bool value) { activeSelf = value; }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Collider2D : Behaviour
    {
        public float radius;
    }

    public class Canvas : Behaviour { }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class Texture
    {
        public int width, height;
    }

    public class Transform
    {
        public Vector3 position, localScale = Vector3.one;

        public void Translate(float x, float y, float z) { position = new Vector3(position.x + x, position.y + y, position.z + z); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one => new Vector3(1f, 1f, 1f);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class Camera : Behaviour
    {
        public static Camera main = new Camera();

        // Orthographic, half-height 5, centred on 0,0.
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((2f * p.x / Screen.width - 1f) * 5f * Screen.width / Screen.height, (2f * p.y / Screen.height - 1f) * 5f, 0f);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 480 by 800 pixels, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width = 480, height = 800;
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector3 position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount;
        public static KeyCode keyDown;

        // The mouse follows the finger, as on a phone.
        public static Touch GetTouch(int index) => new Touch { position = mousePosition };

        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Unity's Quit closes the player and is ignored in the editor; this one destroys every
        /// object, kept ones too, and sets Engine.quit, which Program's loop checks.
        /// </summary>
        public static void Quit()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Engine.Kill(go);
            }
            Engine.quit = true;
        }
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> ints;

        static Dictionary<string, int> Ints => ints ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        public static int GetInt(string key) => Ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) { Ints[key] = value; }

        public static void Save() { File.WriteAllLines(file, Ints.Select(p => p.Key + " " + p.Value)); }
    }

    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Action<int> buildScene;
        public static int scene, next = -1;
        public static bool quit;
        internal static List<GameObject> dying = new List<GameObject>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static void Load(int index)
        {
            foreach (GameObject go in objects.Where(o => !o.kept).ToArray())
            {
                Kill(go);
            }
            scene = index;
            int first = objects.Count;
            buildScene(index);
            foreach (GameObject go in objects.Skip(first).ToArray())
            {
                Send(go, "Awake");
            }
        }

        public static void Frame()
        {
            // Exactly one FixedUpdate of 0.02 seconds runs each frame, whereas Unity runs as many
            // fixed steps as elapsed time calls for, which may be none or several.
            if (Time.timeScale > 0)
            {
                Time.deltaTime = 0.02f;
                Each("FixedUpdate");
            }
            // Colliders are circles compared by distance, and only OnTriggerEnter2D is sent, once
            // when a pair first touches; Unity's physics also needs a Rigidbody2D for trigger
            // messages and sends Stay and Exit messages too.
            Collider2D[] live = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToArray();
            HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y;
                    if (dx * dx + dy * dy < (a.radius + b.radius) * (a.radius + b.radius) && now.Add((a.gameObject, b.gameObject)) && !touching.Contains((a.gameObject, b.gameObject)))
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                        Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
            touching = now;
            Time.deltaTime = 0.02f * Time.timeScale;
            Each("Update");
            foreach (GameObject go in objects.ToArray())
            {
                // Visibility is a fixed box, |x| ≤ 3 and |y| ≤ 5, tested for every object, whereas
                // Unity sends OnBecameInvisible only to objects with a Renderer that no camera
                // sees.
                bool inView = Math.Abs(go.transform.position.x) <= 3f && Math.Abs(go.transform.position.y) <= 5f;
                if (go.visible && !inView)
                {
                    Send(go, "OnBecameInvisible");
                }
                go.visible = inView;
            }
            Input.keyDown = KeyCode.None;
            foreach (GameObject go in dying.ToArray())
            {
                Kill(go);
            }
            dying.Clear();
            if (next >= 0)
            {
                int index = next;
                next = -1;
                Load(index);
            }
        }

        static void Each(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                {
                    if (!go.activeSelf || !mb.enabled || go.destroyed)
                    {
                        continue;
                    }
                    if (!mb.started)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
                    Call(mb, message);
                }
            }
        }

        internal static void Send(GameObject go, string message, params object[] args)
        {
            if (go.activeSelf)
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                {
                    Call(mb, message, args);
                }
            }
        }

        static void Call(MonoBehaviour mb, string message, params object[] args)
        {
            mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(mb, args);
        }

        internal static void Kill(GameObject go)
        {
            if (!go.destroyed)
            {
                Send(go, "OnDestroy");
                go.destroyed = true;
                objects.Remove(go);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.next = sceneBuildIndex; }
    }
}
