// Stand-in for the Unity engine (UnityEngine), which can't be had here. It is not Unity: no physics,
// renderer or scene loader. It keeps a scene of GameObjects, calls the scripts' messages by name as
// Unity does, and runs one frame per Engine.Frame call; the host (example, tests) builds the scene
// and delivers taps, collisions, triggers and button clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the stand-in: runs frames, reports taps, makes prefabs and starts again
    /// from an empty scene.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<Action> later = new List<Action>();
        static bool tapped;
        static int frameCount;
        internal static float realTime;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
            public int frame;
        }

        /// <summary>Every object in the scene, in the order it was made.</summary>
        public static IReadOnlyList<GameObject> Objects => scene;

        /// <summary>A screen tap: Input.GetMouseButtonDown(0) is true in the next frame.</summary>
        public static void Tap()
        {
            tapped = true;
        }

        /// <summary>A prefab: an object outside the scene that Instantiate copies.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        /// <summary>Runs one frame of the given real length.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            realTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.tapped = tapped;
            tapped = false;
            // Callbacks that SDKs deliver on the main thread a frame later.
            List<Action> due = later;
            later = new List<Action>();
            foreach (Action callback in due)
            {
                callback();
            }
            foreach (MonoBehaviour script in Live())
            {
                if (!script.started && IsLive(script))
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (MonoBehaviour script in Live())
            {
                if (script.started && IsLive(script))
                {
                    script.Call("Update");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!IsAlive(routine.owner.gameObject))
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frameCount && Time.time >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
            foreach (GameObject gameObject in toDestroy.ToList())
            {
                Console.WriteLine("Destroyed " + gameObject.name);
                Kill(gameObject);
            }
        }

        /// <summary>
        /// Starts again from an empty scene: every object destroyed with OnDisable and OnDestroy,
        /// then time, input, prefs and every ad stand-in cleared.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in scene.ToList())
            {
                Kill(gameObject);
            }
            toDestroy.Clear();
            routines.Clear();
            later.Clear();
            tapped = Input.tapped = false;
            frameCount = 0;
            realTime = Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.values.Clear();
            Advertisements.Advertisement.Reset();
            ChartboostSDK.Chartboost.Reset();
            AppTrackerUnitySDK.AppTrackerAndroid.Reset();
            GoogleMobileAds.Api.AdRequest.Reset();
            AdColony.Ads.Reset();
            KHD.FlurryAnalytics.Reset();
        }

        internal static void Later(Action callback)
        {
            later.Add(callback);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // Any yielded value other than WaitForSeconds, such as null, another IEnumerator or
            // another Unity wait object, resumes the routine one frame later here, whereas Unity
            // waits for a nested routine to finish or for that object's own condition.
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
            routine.frame = frameCount;
        }

        internal static bool IsAlive(GameObject gameObject)
        {
            return scene.Contains(gameObject) && gameObject.activeSelf && !toDestroy.Contains(gameObject);
        }

        static bool IsLive(MonoBehaviour script)
        {
            return script.enabled && IsAlive(script.gameObject);
        }

        static List<MonoBehaviour> Live()
        {
            return scene.Where(IsAlive).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(IsLive).ToList();
        }

        static void Kill(GameObject gameObject)
        {
            toDestroy.Remove(gameObject);
            if (!scene.Contains(gameObject))
            {
                return;
            }
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().Where(s => s.awoken))
            {
                if (script.enabled && gameObject.activeSelf)
                {
                    script.Call("OnDisable");
                }
                script.Call("OnDestroy");
            }
            scene.Remove(gameObject);
            routines.RemoveAll(r => r.owner.gameObject == gameObject);
        }
    }

    /// <summary>
    /// Base of everything in the scene.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>Destroys a GameObject at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is destroyed here and a component passed in is ignored, whereas
            // Unity removes that component from its object.
            GameObject gameObject = obj as GameObject;
            if (gameObject != null && !Engine.toDestroy.Contains(gameObject))
            {
                Engine.toDestroy.Add(gameObject);
            }
        }

        /// <summary>No scene is ever loaded here, so every object already survives.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>A live copy of a GameObject and its components' field values at that position.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Because of this cast, only a GameObject can be copied here and passing a component
            // throws InvalidCastException, whereas Unity copies that component's object and
            // returns the copied component.
            GameObject source = (GameObject)(Object)original;
            GameObject copy = new GameObject(source.name + "(Clone)", true) { tag = source.tag };
            copy.transform.position = position;
            copy.SetActive(source.activeSelf);
            foreach (Component component in source.components)
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Private fields are copied here too, whereas Unity copies only public or
                        // [SerializeField] fields. References to the source or its components are
                        // kept as they are, whereas Unity points them at the matching parts of the
                        // copy.
                        if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                        {
                            field.SetValue(clone, field.GetValue(component));
                        }
                    }
                }
                copy.Add(clone, false);
            }
            copy.Wake(copy.components);
            Console.WriteLine("Instantiated " + copy.name + " at " + position);
            return (T)(Object)copy;
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    /// <summary>
    /// An object with a name, tag, active state and components.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        readonly bool inScene;
        bool active = true;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene)
            {
                Engine.scene.Add(this);
            }
        }

        public bool activeSelf => active;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component, true);
            return component;
        }

        internal void Add(Component component, bool wake)
        {
            component.gameObject = this;
            components.Add(component);
            if (wake)
            {
                Wake(new[] { component });
            }
        }

        // Awake, then OnEnable, as a component comes alive in an active object of the scene.
        internal void Wake(IEnumerable<Component> added)
        {
            if (!inScene || !active)
            {
                return;
            }
            foreach (MonoBehaviour script in added.OfType<MonoBehaviour>().ToList())
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    script.Call("Awake");
                }
                if (script.enabled)
                {
                    script.Call("OnEnable");
                }
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Console.WriteLine(name + " active: " + value);
            if (value)
            {
                Wake(components);
            }
            else if (inScene)
            {
                foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => s.awoken && s.enabled))
                {
                    script.Call("OnDisable");
                }
            }
        }

        /// <summary>An active object of the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            // Only an exact name matches here, whereas Unity also takes a path with slashes
            // through the hierarchy.
            return Engine.scene.FirstOrDefault(g => g.active && g.name == name);
        }

        /// <summary>Calls that method on each of the object's scripts, with the value if it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                received |= script.Call(methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                MonoBehaviour script = this as MonoBehaviour;
                if (script != null && script.awoken && Engine.scene.Contains(gameObject) && gameObject.activeSelf)
                {
                    script.Call(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    /// <summary>
    /// Base of the scripts: the engine calls their messages by name, private ones too.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        /// <summary>Runs to the first yield; the engine resumes it in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        internal bool Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Scaled time: nothing advances while timeScale is 0.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        //Engine.Reset loads the only scene and zeroes time, so both count from the load.
        public static float timeSinceLevelLoad => time;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        internal static bool tapped;

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can be down here, set by Engine.Tap, whereas Unity also reports
            // buttons 1 and 2.
            return button == 0 && tapped;
        }
    }

    public class Rigidbody2D : Component
    {
        const float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Velocity is only stored here: no gravity, mass or drag acts on it and the position never
        /// moves, whereas Unity's physics moves the body by its velocity each step.
        /// </summary>
        public Vector2 velocity;
        public bool freezeRotation;

        /// <summary>A force over one physics step, on a body of mass 1.</summary>
        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * fixedDeltaTime;
        }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            // The trigger is only recorded here and no animation plays, whereas Unity sets the
            // trigger parameter on the animator's state machine.
            triggers.Add(name);
            Console.WriteLine("Animator on " + gameObject.name + ": trigger " + name);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        /// <summary>A blank clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays in real time: a clip isPlaying until its length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playingUntil;

        public bool isPlaying => Engine.realTime < playingUntil;

        public void Play()
        {
            playingUntil = Engine.realTime + clip.length;
            Console.WriteLine("AudioSource on " + gameObject.name + ": plays " + clip.name);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>From min up to max, max left out.</summary>
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble never reaches 1, so max itself is never returned here, whereas Unity's
            // float Range can return max.
            return min + (float)source.NextDouble() * (max - min);
        }
    }

    /// <summary>Prefs held in memory.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// This is a fixed value here, whereas Unity gives the built app's identifier.
        /// </summary>
        public static string bundleIdentifier = "com.example.birdgame";

        public static void OpenURL(string url)
        {
            // Only prints here, whereas Unity opens the URL.
            Console.WriteLine("Application.OpenURL: " + url);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // Only prints here, whereas Unity vibrates the device.
            Console.WriteLine("Handheld: vibrate");
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Bird.cs imports this namespace and calls nothing in it; no scene is loaded here.</summary>
    public static class SceneManager
    {
    }
}
