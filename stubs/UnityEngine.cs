// Stand-in for the Unity engine: not the engine, only the members the game's scripts, the host and
// the tests call, kept to Unity's own rules (lifecycle, coroutines, scaled time, scenes, saved
// preferences). There is no physics and no drawing; the host drives frames, touches and triggers
// through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj)
        {
            Engine.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
            {
                go.DestroyNow();
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (obj)
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keptOnLoad = true;
        }

        /// <summary>
        /// Only a GameObject can be cloned here, and only its own components. A Component original
        /// leaves source null and fails, and children are not copied, whereas Unity's Instantiate
        /// also accepts components and copies the whole hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject clone = new GameObject(source.name + "(Clone)");
            clone.tag = source.tag;
            clone.activeSelf = false;
            foreach (Component c in source.components.Skip(1))
            {
                Component copy = c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActive(source.activeSelf);
            return clone as T;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; }
        public Transform transform { get; }

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            activeSelf = true;
            transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in componentTypes.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(t);
            }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // Only Awake is called here, and this stub never calls OnEnable or OnDisable. Unity
            // calls those when a component or object becomes enabled or disabled.
            if (activeInHierarchy && !Engine.loading)
            {
                Engine.Awake(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !Engine.loading)
            {
                foreach (GameObject go in Engine.Subtree(this).Where(go => go.activeInHierarchy))
                {
                    go.components.ForEach(Engine.Awake);
                }
            }
            else if (was && !value)
            {
                Engine.coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            }
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.Method(b.GetType(), methodName);
                if (m != null)
                {
                    received = true;
                    ParameterInfo[] p = m.GetParameters();
                    // The argument is converted to the receiver's parameter type, so the string
                    // from a host command can reach a numeric parameter. Unity's SendMessage
                    // passes the value unconverted.
                    Engine.Call(b, m, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (GameObject child in Engine.Subtree(this).ToList())
            {
                child.destroyed = true;
                child.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(child);
            }
            transform.SetParent(null);
            Engine.coroutines.RemoveAll(r => r.owner.destroyed);
            Engine.invokes.RemoveAll(i => i.owner.destroyed);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls nothing. In Unity, enabled is a property whose change
        /// triggers OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.methodName == methodName))
            {
                c.done = true;
            }
            Engine.coroutines.RemoveAll(c => c.done);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time });
        }
    }

    /// <summary>
    /// Positions, rotations and scales are stored per object and never combined with the parent's.
    /// Moving a parent leaves its children in place, and there is no localPosition; in Unity,
    /// children follow their parent.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 eulerAngles
        {
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public void SetParent(Transform p)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        internal float remaining;

        public bool isPlaying
        {
            get { return remaining > 0; }
        }

        public void Play()
        {
            remaining = clip == null ? 0 : clip.length;
        }

        public void Stop()
        {
            remaining = 0;
        }
    }

    /// <summary>
    /// A perspective camera with a 60 degree vertical field of view on a 1280 x 720 screen; nothing
    /// is drawn. The main camera is the first active one tagged "MainCamera".
    /// </summary>
    public class Camera : Behaviour
    {
        const float Width = 1280, Height = 720, FieldOfView = 60;

        public static Camera main
        {
            // The camera's enabled flag is not checked here, while Unity's Camera.main only
            // returns an enabled camera.
            get { return (Camera)Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").SelectMany(o => o.components).FirstOrDefault(c => c is Camera); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float up = (float)Math.Tan(FieldOfView * Math.PI / 360) * position.z;
            Vector3 local = new Vector3((position.x / Width * 2 - 1) * up * Width / Height, (position.y / Height * 2 - 1) * up, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }

        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f); }
        }

        public override string ToString()
        {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return Vector3.Lerp(a, b, t);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1e-5f ? this / magnitude : zero; }
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            Vector3 v = axis.normalized * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        /// <summary>
        /// Unity's order: rotates about z, then x, then y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
            if (f.magnitude == 0 || r.magnitude == 0)
            {
                return f.magnitude == 0 ? identity : AngleAxis(f.y > 0 ? -90 : 90, new Vector3(1, 0, 0));
            }
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0)
            {
                float s = (float)Math.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float t = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
        }

        /// <summary>
        /// Interpolates along the shorter way with t clamped to 0..1, then normalizes.
        /// </summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            if (delta > 180)
            {
                delta -= 360;
            }
            return a + delta * Clamp01(t);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The upper bound is excluded, as for Unity's int overload.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        internal static float realtime;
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
        static string dataPath;

        public static string persistentDataPath
        {
            get
            {
                // Unity derives this folder from the company and product names. Here it is a Game
                // folder under the user's local application data, created on first use unless
                // Engine.Reset sets another.
                dataPath = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            internal set { dataPath = value; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    /// <summary>
    /// Kept in one file under persistentDataPath, a line a key, written on every set.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs");
                    foreach (string[] p in File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')) : new string[0][])
                    {
                        values[p[0]] = p[1] == "i" ? (object)int.Parse(p[2]) : p[2];
                    }
                }
                return values;
            }
        }

        internal static void Forget()
        {
            values = null;
        }

        /// <summary>
        /// Every set rewrites the file at once; Unity writes preferences when Save is called or the
        /// application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs"), values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal Func<bool> ready;
    }

    /// <summary>
    /// The Java bridge of an Android phone. An Intent keeps what its setters are given, and the
    /// activity's startActivity prints the share request it was handed.
    /// </summary>
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>
        {
            { "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
            { "android.content.Intent.EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
            { "com.unity3d.player.UnityPlayer.currentActivity", new AndroidJavaObject("android.app.Activity") },
        };
        readonly string className;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        string action, type;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)statics[className + "." + fieldName];
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "setAction")
            {
                action = (string)args[0];
            }
            else if (methodName == "setType")
            {
                type = (string)args[0];
            }
            else if (methodName == "putExtra")
            {
                extras[(string)args[0]] = args[1];
            }
            // Call<T> only records the three setters above and returns this same object; nothing
            // reaches Java, unlike the real bridge.
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (className == "android.app.Activity" && methodName == "startActivity")
            {
                AndroidJavaObject intent = (AndroidJavaObject)args[0];
                Console.WriteLine("Share: action " + intent.action + ", type " + intent.type + ", subject " + intent.extras["android.intent.extra.SUBJECT"] + ", text " + intent.extras["android.intent.extra.TEXT"]);
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>
    /// What the host does in the engine's place: scenes, frames, touches and triggers.
    /// </summary>
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static string activeScene = "";
        internal static bool loading;
        internal static int loads;
        static int frameCount;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// An empty world: no objects, no saved preferences read yet, time at zero, the data
        /// folder at the given path.
        /// </summary>
        public static void Reset(string dataPath)
        {
            objects.ToList().ForEach(o => o.DestroyNow());
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            activeScene = "";
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Forget();
            Time.time = Time.deltaTime = Time.realtime = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Input.touches.Clear();
        }

        public static void Touch(Vector2 position)
        {
            Input.touches.Add(new Touch { position = position, phase = TouchPhase.Began });
        }

        /// <summary>
        /// Two objects touch (or part): each one's scripts get the trigger call with the other's
        /// collider. Returns false when either has no enabled collider.
        /// </summary>
        public static bool Meet(GameObject a, GameObject b, bool enter)
        {
            Component ca = EnabledCollider(a), cb = EnabledCollider(b);
            if (ca == null || cb == null)
            {
                return false;
            }
            Trigger(a, cb, enter);
            Trigger(b, ca, enter);
            return true;
        }

        static Component EnabledCollider(GameObject go)
        {
            Collider c = go.GetComponent<Collider>();
            Collider2D c2 = go.GetComponent<Collider2D>();
            return c != null && c.enabled ? c : c2 != null && c2.enabled ? c2 : null;
        }

        static void Trigger(GameObject go, Component other, bool enter)
        {
            // Both sides get the call whatever their colliders are set to. Unity only sends
            // trigger messages when one collider is a trigger and a Rigidbody is involved.
            string method = (enter ? "OnTriggerEnter" : "OnTriggerExit") + (other is Collider2D ? "2D" : "");
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Method(b.GetType(), method);
                if (m != null && !b.destroyed)
                {
                    Call(b, m, new object[] { other });
                }
            }
        }

        /// <summary>
        /// One frame: Start for new behaviours, Update, due Invokes and coroutines, audio, then
        /// the end of the frame's destroys and scene load.
        /// </summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.realtime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // FixedUpdate and LateUpdate are never called here, unlike in Unity's loop.
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                if (Live(b))
                {
                    b.started = true;
                    if (Call(b, Method(b.GetType(), "Start"), null) is IEnumerator routine)
                    {
                        StartCoroutine(b, routine, null);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started))
            {
                if (Live(b))
                {
                    Call(b, Method(b.GetType(), "Update"), null);
                }
            }
            foreach (Invocation i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                Call(i.owner, Method(i.owner.GetType(), i.method), null);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && c.ready())
                {
                    Step(c);
                }
            }
            foreach (AudioSource s in objects.SelectMany(o => o.components).OfType<AudioSource>().Where(s => s.isPlaying && !AudioListener.pause))
            {
                s.remaining -= seconds;
            }
            Input.touches.Clear();
            foreach (Object o in pendingDestroy.ToList())
            {
                Object.DestroyImmediate(o);
            }
            pendingDestroy.Clear();
            if (pendingScene != null)
            {
                Load();
            }
        }

        static bool Live(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy && !b.destroyed;
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList().ForEach(o => o.DestroyNow());
            activeScene = name;
            loads++;
            List<GameObject> before = objects.ToList();
            loading = true;
            scenes[name]();
            loading = false;
            foreach (GameObject go in objects.Except(before).ToList())
            {
                if (go.activeInHierarchy)
                {
                    go.components.ToList().ForEach(Awake);
                }
            }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (GameObject go in root.transform.children.ToList().SelectMany(t => Subtree(t.gameObject)))
            {
                yield return go;
            }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, Method(b.GetType(), "Awake"), null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            object current = c.routine.Current;
            if (current is WaitForSeconds w)
            {
                float until = Time.time + w.seconds;
                c.ready = () => Time.time >= until - 1e-4f;
            }
            else if (current is WaitForSecondsRealtime r)
            {
                float until = Time.realtime + r.seconds;
                c.ready = () => Time.realtime >= until - 1e-4f;
            }
            else if (current is Coroutine inner)
            {
                c.ready = () => inner.done;
            }
            else
            {
                int frame = frameCount;
                c.ready = () => frameCount > frame;
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                m = methods[(type, name)] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }

        internal static object Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                return m?.Invoke(b, args);
            }
            catch (Exception e)
            {
                Debug.LogError((e as TargetInvocationException)?.InnerException ?? e);
                return null;
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ForEach(l => l());
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int handle { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            // The handle is the number of loads so far, so each load gives a new value. Unity's
            // handles are engine-assigned numbers that do not count loads.
            return new Scene { name = Engine.activeScene, handle = Engine.loads };
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Nothing is drawn, so no pointer is ever over a UI element.
    /// </summary>
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
