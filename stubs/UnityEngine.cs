// Stand-in for the Unity engine (UnityEngine), not Unity itself: the objects, components and frame
// loop that the game's scripts call, run on the console. Nothing is drawn and nothing is simulated;
// the host (example/) builds each scene, runs the frames and gives the input and physics contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object: a name, and true while its scene is loaded
    /// </summary>
    public class Object
    {
        public string name;

        // False once the scene holding it is unloaded
        internal bool _alive = true;

        public static implicit operator bool(Object obj) => obj != null && obj._alive;

        // The first component of type T on an active object
        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (var gameObject in Engine._objects)
            {
                if (gameObject.activeSelf && gameObject.GetComponent<T>() is T found)
                    return found;
            }
            return null;
        }

        // A copy of the object, its tag, layer, active state and components, at the parent's position
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy._active = original._active;
            copy.transform.position = parent.position;
            copy.transform.parent = parent;
            foreach (var component in original._components.Where(c => !(c is Transform)))
            {
                // Copy the component's own fields, not the engine's
                var clone = (Component)Activator.CreateInstance(component.GetType());
                for (var type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(clone, field.GetValue(component));
                }
                copy.Add(clone);
            }
            return copy;
        }
    }

    /// <summary>
    /// An object of the scene, holding its components
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;

        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true;

        // A new object in the loaded scene
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine._objects.Add(this);
        }

        public bool activeSelf => _active;

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => _components.OfType<T>().FirstOrDefault();

        // Activation runs OnEnable, deactivation stops the coroutines
        public void SetActive(bool value)
        {
            if (_active == value)
                return;
            _active = value;
            foreach (var behaviour in Behaviours)
            {
                if (!value)
                    behaviour._coroutines.Clear();
                else if (behaviour._live)
                    behaviour.Call("OnEnable");
            }
        }

        // Calls the method on every script of the object that has it
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in Behaviours)
                behaviour.Call(methodName, value);
        }

        // The active object of that name
        public static GameObject Find(string name) => Engine._objects.Find(o => o._active && o.name == name);

        internal List<MonoBehaviour> Behaviours => _components.OfType<MonoBehaviour>().ToList();
    }

    /// <summary>
    /// A part of a game object
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// A script: the frame loop calls its OnEnable, Start, FixedUpdate and Update, and runs its coroutines
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal bool _live;
        internal bool _started;

        // Runs the routine to its first yield at once
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            if (coroutine.Resume())
                _coroutines.Add(coroutine);
            return coroutine;
        }

        // Calls the script's method of that name, private ones too, when it has one
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    /// <summary>
    /// A running coroutine, resumed when its wait in scaled time is over
    /// </summary>
    public class Coroutine
    {
        private readonly IEnumerator _routine;
        internal double _resumeAt;

        internal Coroutine(IEnumerator routine) => _routine = routine;

        // Runs to the next yield; false once the routine has ended
        internal bool Resume()
        {
            if (!_routine.MoveNext())
                return false;
            _resumeAt = Engine._time + ((_routine.Current as WaitForSeconds)?._seconds ?? 0);
            return true;
        }
    }

    /// <summary>
    /// Position, parent and rotation of an object
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        // The direction the object faces
        public Vector3 forward
        {
            get
            {
                double pitch = eulerAngles.x * Math.PI / 180, yaw = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }

        public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);

        public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;
    }

    /// <summary>
    /// The frame loop, the stand-in's own entry for the host (not a Unity API)
    /// </summary>
    public static class Engine
    {
        // Seconds of one frame
        public const float FrameTime = 0.02f;

        // Set by Application.Quit; no frame runs after it
        public static bool quitting;

        // Objects of the loaded scene, and the scaled time since the start
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static double _time;

        // Runs frames for that many seconds, or until quit
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
                Frame();
        }

        // One frame: OnEnable of new objects, Start, FixedUpdate, Update, coroutines, then a pending scene load
        public static void Frame()
        {
            if (quitting)
                return;
            Time.frameCount++;
            _time += Time.deltaTime;

            // Objects the host made get OnEnable on their first frame
            foreach (var behaviour in _objects.ToList().SelectMany(o => o.Behaviours).Where(b => !b._live))
            {
                behaviour._live = true;
                if (behaviour.gameObject.activeSelf)
                    behaviour.Call("OnEnable");
            }

            // Start once, before the first update
            foreach (var behaviour in ActiveBehaviours().Where(b => !b._started))
            {
                if (!behaviour.gameObject.activeSelf)
                    continue;
                behaviour._started = true;
                behaviour.Call("Start");
            }

            // The physics step stops with time
            if (Time.timeScale > 0)
                CallStarted("FixedUpdate");
            CallStarted("Update");

            // Coroutines whose wait is over
            foreach (var behaviour in ActiveBehaviours())
            {
                foreach (var coroutine in behaviour._coroutines.ToList())
                {
                    if (behaviour._coroutines.Contains(coroutine) && coroutine._resumeAt <= _time + 1e-4 && !coroutine.Resume())
                        behaviour._coroutines.Remove(coroutine);
                }
            }

            SceneManagement.SceneManager.LoadPending();
        }

        // Ends every object of the scene
        internal static void Unload()
        {
            foreach (var gameObject in _objects)
            {
                gameObject._alive = false;
                gameObject._components.ForEach(c => c._alive = false);
            }
            _objects.Clear();
        }

        private static List<MonoBehaviour> ActiveBehaviours() =>
            _objects.Where(o => o.activeSelf).SelectMany(o => o.Behaviours).ToList();

        private static void CallStarted(string method)
        {
            foreach (var behaviour in ActiveBehaviours())
            {
                if (behaviour._started && behaviour.gameObject.activeSelf)
                    behaviour.Call(method);
            }
        }
    }

    /// <summary>
    /// A point or direction in space
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>
    /// A colour
    /// </summary>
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

        public static Color red => new Color(1, 0, 0);
    }

    /// <summary>
    /// Frame time, scaled
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static int frameCount;
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    /// <summary>
    /// A coroutine's wait, in scaled time
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) => _seconds = seconds;
    }

    /// <summary>
    /// Random numbers
    /// </summary>
    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        // From min up to max, max left out
        public static int Range(int min, int max) => _random.Next(min, max);
    }

    /// <summary>
    /// The console log
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Saved whole numbers, kept in memory
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> _values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => _values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => _values[key] = value;
        public static void DeleteAll() => _values.Clear();
    }

    /// <summary>
    /// The running application: opens no address, and quitting ends the frame loop
    /// </summary>
    public static class Application
    {
        // The bundle identifier, set by the host
        public static string identifier;

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitting = true;
        }
    }

    /// <summary>
    /// A sound asset
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A picture asset
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Plays a clip: prints what plays
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log(gameObject.name + " plays " + clip?.name);
        }
    }

    /// <summary>
    /// Animation parameters, read back by the host
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) => _floats[name] = value;

        // Moves toward the value by the share of the damp time that the frame takes
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            SetFloat(name, current + (value - current) * Math.Min(1, deltaTime / dampTime));
        }

        public void SetBool(string name, bool value) => _bools[name] = value;
        public float GetFloat(string name) => _floats.GetValueOrDefault(name);
        public bool GetBool(string name) => _bools.GetValueOrDefault(name);
    }

    /// <summary>
    /// How a force is applied
    /// </summary>
    public enum ForceMode
    {
        Impulse
    }

    /// <summary>
    /// A body's mass and velocity; no simulation
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        // An impulse changes the velocity by force over mass
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force * (1 / mass);
    }

    /// <summary>
    /// A shape that touches others
    /// </summary>
    public class Collider : Component
    {
    }

    /// <summary>
    /// A contact with another collider, handed in by the host
    /// </summary>
    public class Collision
    {
        public Collider collider { get; }

        public Collision(Collider collider) => this.collider = collider;
    }

    /// <summary>
    /// Marks a private field that the scene fills
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
