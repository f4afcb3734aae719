// Stand-in for the Unity engine's player loop, time, scenes, audio, prefs and log. Engine is the
// host's side and not Unity's: the host registers a builder for each scene index and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The builder of each scene index, which Application.LoadLevel calls.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Pending = new List<Component>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        internal static double Clock;

        /// <summary>Runs frames of 0.02 s of real time, whatever Time.timeScale is.</summary>
        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / Time.fixedDeltaTime); frame > 0; frame--)
                Frame();
        }

        static void Frame()
        {
            // Each frame here is a fixed 0.02 s times timeScale, while Unity measures deltaTime
            // from real frame time. At timeScale 0, Clock and Time.time stand still.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Clock += Time.deltaTime;

            Component[] ready = Pending.Where(c => c.gameObject.activeSelf).ToArray();
            foreach (Component component in ready.Where(c => !c.awoken))
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            foreach (Component component in ready.Where(c => c.gameObject.activeSelf))
            {
                Pending.Remove(component);
                component.started = true;
                Call(component, "Start");
            }

            Component[] live = Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Component>()).ToArray();
            foreach (Component component in live)
                if (component.started && component is Behaviour behaviour && behaviour.enabled)
                    Call(component, "Update");

            foreach (Routine routine in Routines.ToArray())
                if (!routine.done && routine.wake <= Clock + 1e-6)
                    routine.Step();
            Routines.RemoveAll(r => r.done);

            foreach (Rigidbody body in live.OfType<Rigidbody>())
                body.Step(Time.deltaTime);
        }

        internal static void LoadScene(int index)
        {
            Objects.Clear();
            Pending.Clear();
            Routines.Clear();
            Scenes[index]();
        }

        internal static void Start(MonoBehaviour owner, IEnumerator routine, bool invoke)
        {
            var started = new Routine { owner = owner, body = routine, invoke = invoke };
            Routines.Add(started);
            started.Step();
        }

        /// <summary>The instance method of that name, public or not, as SendMessage finds it.</summary>
        public static MethodInfo Method(object target, string name) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        static void Call(Component target, string name)
        {
            MethodInfo method = Method(target, name);
            if (method != null)
                Call(target, method, null);
        }

        /// <summary>A method that returns IEnumerator runs as a coroutine, as Unity does.</summary>
        internal static void Call(Component target, MethodInfo method, object[] args)
        {
            if (method.Invoke(target, args) is IEnumerator routine && target is MonoBehaviour owner)
                owner.StartCoroutine(routine);
        }
    }

    /// <summary>A coroutine or an InvokeRepeating, woken on scaled time.</summary>
    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public bool invoke, done;
        public double wake;

        public void Step()
        {
            if (!body.MoveNext())
            {
                done = true;
                return;
            }
            wake = Engine.Clock + (body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.Clock;
        /// <summary>
        /// This is plain deltaTime, unsmoothed, unlike Unity's.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        /// <summary>
        /// Fixed and read-only here; Unity lets fixedDeltaTime be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }

        /// <summary>Every object of the scene goes; static state stays.</summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Engine.LoadScene(index);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Held in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play and Stop only flip isPlaying; no sound is made, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}
