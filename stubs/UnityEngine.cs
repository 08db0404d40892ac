// Stand-in for Unity's engine core (UnityEngine): the objects, components, coroutines and values
// that the game's scripts and the example host call, with no rendering or physics. Engine.Frame is
// the host's call, not Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the scene's objects, the Starts not yet run and the running
    /// coroutines.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static List<Routine> routines = new List<Routine>();
        static int frame;

        /// <summary>Starts a scene from a clean engine: no objects or coroutines, time 0.</summary>
        public static void Reset()
        {
            objects.Clear();
            starts.Clear();
            routines.Clear();
            Time.time = 0f;
        }

        /// <summary>Runs one frame of the given length: the pending Starts, then the coroutines due.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.time += seconds;
            List<MonoBehaviour> due = starts.OrderBy(behaviour => behaviour.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList();
            starts.Clear();
            foreach (MonoBehaviour behaviour in due)
            {
                if (objects.Contains(behaviour.gameObject))
                {
                    Send(behaviour, "Start");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                // The small margin keeps float sums of frame lengths from missing a wait's end.
                if (routines.Contains(routine) && routine.frame < frame && Time.time + 0.0001f >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (routine.body.MoveNext())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
                routine.frame = frame;
                routines.Add(routine);
            }
        }

        internal static void Send(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, null);
        }
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public float resumeAt;
        public int frame;
    }

    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.StopRoutines();
            gameObject.transform.SetParent(null);
            Engine.objects.Remove(gameObject);
        }

        /// <summary>Copies the object, its components' fields and its children as parent's last child.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy(parent);
            copy.transform.position = parent.position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>On an active object the component's Awake and OnEnable run at once, and its Start before the next frame's coroutines.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour)
            {
                Engine.Send(behaviour, "Awake");
                Engine.Send(behaviour, "OnEnable");
                Engine.starts.Add(behaviour);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeSelf;
            activeSelf = value;
            if (!value)
            {
                StopRoutines();
            }
            else if (!wasActive)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
                {
                    Engine.Send(behaviour, "OnEnable");
                }
            }
        }

        internal void StopRoutines()
        {
            Engine.routines.RemoveAll(routine => routine.owner.gameObject == this);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name + "(Clone)");
            copy.activeSelf = activeSelf;
            copy.transform.SetParent(parent);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            foreach (Component component in components.Skip(1))
            {
                copy.Attach(component.Clone());
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>Scripts with a lower order run their Start first; the default is 0.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public int order;

        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine to its first yield at once; the rest runs in the frames that follow.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Routine { owner = this, body = routine });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>Positions and rotations are kept in world space; a parent carries none of its own to its children.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Quaternion rotation
        {
            get { return new Quaternion { angle = eulerAngles.z }; }
            set { eulerAngles = new Vector3(0f, 0f, value.angle); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 forward
        {
            get { return new Vector3(0f, 0f, 1f); }
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary>Only turns about z are kept: the angle, in degrees from 0 to 360.</summary>
    public struct Quaternion
    {
        internal float angle;

        /// <summary>Turns about z so that the up axis points along upwards.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            float degrees = MathF.Atan2(-upwards.x, upwards.y) * Mathf.Rad2Deg;
            return new Quaternion { angle = degrees < 0f ? degrees + 360f : degrees };
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Abs(float f) => MathF.Abs(f);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Time
    {
        public static float time;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in a file in the user's application-data folder, so that values last to the next start.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity-stand-in", "PlayerPrefs.txt");
        static Dictionary<string, string> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.GetValueOrDefault(key, "");
        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public enum SystemLanguage { English, French, German, Spanish, Turkish, Unknown }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android }

    public static class Application
    {
        /// <summary>The platform this runs on; a test may set it.</summary>
        public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>From the current UI culture, so LANG=de_DE.UTF-8 gives German.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "tr": return SystemLanguage.Turkish;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    case "es": return SystemLanguage.Spanish;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>An orthographic camera; Camera.main is the scene's first camera.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float PixelsPerUnit
        {
            get { return Screen.height / (2f * orthographicSize); }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, p.z + c.z);
        }
    }

    public class Canvas : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum CollisionDetectionMode2D { Discrete, Continuous }

    public enum RigidbodyConstraints2D { None, FreezeRotation = 4 }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>Holds what is set on it; no physics runs. AddForce adds to totalForce.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public PhysicsMaterial2D sharedMaterial;
        public float drag;
        public float gravityScale = 1f;
        public float angularDrag = 0.05f;
        public CollisionDetectionMode2D collisionDetectionMode;
        public RigidbodyConstraints2D constraints;
        public Vector2 totalForce;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            totalForce += force;
        }
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>The text of Resources/path.txt beside the build, or null where there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }

    /// <summary>
    /// There is no Java VM here: CallStatic is answered by the static method of the same name on the
    /// type registered under the Java class's name, which stands for the device.
    /// </summary>
    public class AndroidJavaClass : IDisposable
    {
        public static Dictionary<string, Type> device = new Dictionary<string, Type>();
        string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (!device.TryGetValue(className, out Type type))
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            return (T)type.GetMethod(methodName).Invoke(null, args);
        }

        /// <summary>Holds no Java reference here, so there is nothing to release.</summary>
        public void Dispose()
        {
        }
    }
}
