// Stand-in for the Unity engine, not Unity itself: a plain scene of objects, the frame loop that calls
// the scripts, and the engine members that the scripts in src/ call. It draws, plays and opens nothing:
// what a script asks of the screen, the speakers or the browser is printed and kept in Engine.log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// The engine's own part, which the host calls; not one of Unity's members. The host builds a scene
    /// after Clear and runs it frame by frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static readonly List<string> log = new List<string>();

        /// <summary>Empties the scene, as loading another one does, and the log with it.</summary>
        public static void Clear()
        {
            scene.Clear();
            invokes.Clear();
            destroying.Clear();
            pressed.Clear();
            log.Clear();
        }

        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            // Awake and Start run back to back at the object's first active frame. Unity calls
            // Awake as soon as the component is added to an active object.
            foreach (var script in Scripts().Where(script => !script.started))
            {
                script.started = true;
                Call(script, "Awake");
                Call(script, "Start");
            }
            foreach (var script in Scripts())
            {
                Call(script, "Update");
            }
            foreach (var due in invokes.Where(invoke => invoke.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                Call(due.script, due.method);
            }
            foreach (var script in Scripts())
            {
                Call(script, "LateUpdate");
            }
            // Only GameObjects are removed here. A component passed to Destroy is dropped from the
            // list but stays attached, whereas Unity removes that component.
            foreach (var gameObject in destroying.OfType<GameObject>())
            {
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                Remove(gameObject);
            }
            destroying.Clear();
            invokes.RemoveAll(invoke => !invoke.script);
            pressed.Clear();
        }

        /// <summary>Calls a script's method by name, private ones too, as Unity sends its messages.</summary>
        internal static void Call(MonoBehaviour script, string method, params object[] arguments)
        {
            MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : arguments, null);
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return scene.ToList().Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>().ToList());
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            scene.Remove(gameObject);
            gameObject.components.ForEach(component => component.destroyed = true);
            gameObject.transform.children.ForEach(child => Remove(child.gameObject));
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj is not null && !obj.destroyed;
        }

        /// <summary>The object, with its children, leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.destroying.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes. Unity would also call OnEnable or OnDisable on the object's
            // scripts.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value)
        {
            // An object with no method of that name gets nothing and no error is raised. Unity's
            // SendMessage, with its default options, logs an error when there is no receiver.
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(script, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>Keeps the local values, as a scene file's hierarchy does.</summary>
        public void SetParent(Transform parent)
        {
            // The local position, rotation and scale stay unchanged, so the world position moves.
            // Unity's one-argument SetParent keeps the world position and changes the local
            // values.
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }

    /// <summary>Unity's axes: left-handed, y up, z forward.</summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => numerics.Length();
        internal Numerics.Vector3 numerics => new Numerics.Vector3(x, y, z);

        internal static Vector3 From(Numerics.Vector3 value)
        {
            return new Vector3(value.X, value.Y, value.Z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.numerics + b.numerics);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.numerics - b.numerics);
        public static Vector3 operator *(Vector3 a, float d) => From(a.numerics * d);

        /// <summary>Turns current toward target by at most maxRadiansDelta, and its length by at most maxMagnitudeDelta.</summary>
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float length = current.magnitude + Math.Clamp(target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta);
            Numerics.Vector3 from = Numerics.Vector3.Normalize(current.numerics), to = Numerics.Vector3.Normalize(target.numerics);
            float angle = MathF.Acos(Math.Clamp(Numerics.Vector3.Dot(from, to), -1f, 1f));
            Numerics.Vector3 direction = angle <= maxRadiansDelta ? to
                : (from * MathF.Sin(angle - maxRadiansDelta) + to * MathF.Sin(maxRadiansDelta)) / MathF.Sin(angle);
            return From(direction * length);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        const float Degrees = 180f / MathF.PI;
        internal Numerics.Quaternion value;

        internal Quaternion(Numerics.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        /// <summary>Rotates z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.UnitY, y / Degrees)
                * Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.UnitX, x / Degrees)
                * Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.UnitZ, z / Degrees));
        }

        /// <summary>Faces forward, with world up kept up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            return Euler(-MathF.Asin(forward.y / forward.magnitude) * Degrees, MathF.Atan2(forward.x, forward.z) * Degrees, 0);
        }

        internal static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(Numerics.Quaternion.Inverse(rotation.value));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(Numerics.Vector3.Transform(point.numerics, rotation.value));

        /// <summary>The angles that Euler takes back to this rotation, each in 0-360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * Vector3.forward, up = this * Vector3.up, right = this * new Vector3(1, 0, 0);
                return new Vector3(Wrap(MathF.Asin(Math.Clamp(-forward.y, -1f, 1f))), Wrap(MathF.Atan2(forward.x, forward.z)), Wrap(MathF.Atan2(right.y, up.y)));
            }
        }

        static float Wrap(float radians)
        {
            return (radians * Degrees + 360f) % 360f;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        /// <summary>Lerps the short way round.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            return a + (((b - a) % 360f + 540f) % 360f - 180f) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.pressed.Contains(key);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        /// <summary>Ends the current scene after the frame; the host then builds the named one.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.scene.ForEach(Object.Destroy);
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Debug.Log("Quit");
        }
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("PlayOneShot " + clip.name);
        }
    }

    public class Animation : Component
    {
        public void CrossFade(string animation)
        {
            Debug.Log("CrossFade " + animation);
        }
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>The host sets the size.</summary>
    public static class Screen
    {
        public static int width, height;
        public static ScreenOrientation orientation;
        public static int sleepTimeout;
    }

    public class SpriteRenderer : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Camera : Component
    {
        public static Camera main => Engine.scene.Where(gameObject => gameObject.tag == "MainCamera" && gameObject.activeInHierarchy)
            .Select(gameObject => gameObject.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        /// <summary>A plain perspective projection with a 60 degree field of view; draws nothing.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float focal = Screen.height / 2f / MathF.Tan(MathF.PI / 6);
            return new Vector3(Screen.width / 2f + local.x / local.z * focal, Screen.height / 2f + local.y / local.z * focal, local.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Engine.log.Add(message?.ToString());
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
