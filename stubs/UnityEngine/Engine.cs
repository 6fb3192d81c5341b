// Stand-in for the Unity engine (not Unity's code): the player loop, coroutines, invokes, physics,
// time, input, saved preferences and the console. Engine, Input.Set and the constructors of assets
// are the stand-in's own: what a host needs to build a scene and drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60, FixedTime = 1f / 50;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float period;
            public bool cancelled;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public long frame;
            public bool stopped;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double fixedClock;
        static long frameCount;
        internal static bool loaded;

        // Makes a built object a prefab: out of the scene, cloned by Instantiate; a resource name
        // lets Resources.Load find it.
        public static GameObject Prefab(GameObject prefab, string resourceName = null)
        {
            prefab.isPrefab = true;
            if (resourceName != null)
                resources[resourceName] = prefab;
            return prefab;
        }

        internal static GameObject Resource(string name)
        {
            return resources.TryGetValue(name, out var prefab) ? prefab : null;
        }

        // Wakes the scene's active objects in the order they were made.
        public static void Load()
        {
            loaded = true;
            foreach (var behaviour in behaviours.ToArray())
                behaviour.Refresh();
        }

        // One frame: Start for behaviours new to it, the physics steps that its scaled time holds,
        // Update, then the invokes and coroutines that are due.
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += Time.deltaTime;
            Input.BeginFrame();
            foreach (var behaviour in Live())
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            for (fixedClock += Time.deltaTime; fixedClock >= FixedTime - 1e-9; fixedClock -= FixedTime)
            {
                Send("FixedUpdate");
                StepPhysics();
            }
            Send("Update");
            RunInvokes();
            RunCoroutines();
            Input.EndFrame();
        }

        static Behaviour[] Live()
        {
            return behaviours.Where(b => b.live).ToArray();
        }

        static void Send(string message)
        {
            foreach (var behaviour in Live())
                if (behaviour.live && behaviour.started)
                    Call(behaviour, message);
        }

        internal static void Added(Component component)
        {
            if (component is Behaviour behaviour)
                behaviours.Add(behaviour);
            if (component is Collider collider)
                colliders.Add(collider);
            if (component is Rigidbody body)
                bodies.Add(body);
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (var behaviour in root.Tree().SelectMany(o => o.components.OfType<Behaviour>()).ToArray())
                behaviour.Refresh();
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        // Calls a script's message if it has one; what it throws is printed, as Unity's console
        // would, and play goes on.
        internal static object Call(Behaviour target, string name, object argument = null)
        {
            var method = Method(target.GetType(), name);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
        }

        // A clone of the prefab with its children and components. Engine components keep all their
        // state, scripts their public fields; references into the prefab point into the clone. The
        // clone of an active prefab wakes at once.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsPublic && type.Assembly != typeof(Engine).Assembly)
                            continue;
                        var value = field.GetValue(pair.Key);
                        if (value != null && map.TryGetValue(value, out var inClone))
                            value = inClone;
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            RefreshTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
                copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Bodies take their forces and drag, then move; when two active colliders begin to overlap
        // and one of them has a Rigidbody, both get OnTriggerEnter with the other's collider.
        static void StepPhysics()
        {
            // No gravity is applied here, unlike Unity, where a Rigidbody falls unless useGravity
            // is turned off.
            foreach (var body in bodies.Where(b => b.gameObject.inScene && b.gameObject.activeInHierarchy))
            {
                body.velocity += body.force * (FixedTime / body.mass);
                body.velocity *= Math.Max(0, 1 - body.drag * FixedTime);
                body.force = Vector3.zero;
                body.transform.position += body.velocity * FixedTime;
            }
            var active = colliders.Where(c => c.gameObject.inScene && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var entering = new List<(Collider, Collider)>();
            // Any overlap counts here, unlike Unity, which sends OnTriggerEnter only when at least
            // one of the two colliders is a trigger.
            foreach (var a in active.Where(c => c.GetComponent<Rigidbody>() != null).ToArray())
            {
                foreach (var b in active)
                {
                    if (a == b || (b.GetComponent<Rigidbody>() != null && active.IndexOf(b) < active.IndexOf(a)) || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                        entering.Add((a, b));
                }
            }
            touching = now;
            foreach (var (a, b) in entering)
            {
                foreach (var (self, other) in new[] { (a, b), (b, a) })
                    foreach (var behaviour in self.gameObject.components.OfType<Behaviour>().ToArray())
                        if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                            Call(behaviour, "OnTriggerEnter", other);
            }
        }

        static void RunInvokes()
        {
            foreach (var invoke in invokes.ToArray())
            {
                while (!invoke.cancelled && invoke.owner.gameObject.activeInHierarchy && Time.now + 1e-9 >= invoke.next)
                {
                    invoke.next += invoke.period;
                    invoke.cancelled = invoke.period <= 0;
                    Call(invoke.owner, invoke.method);
                }
            }
            invokes.RemoveAll(i => i.cancelled);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (var invoke in invokes.Where(i => i.owner == owner && (method == null || i.method == method)))
                invoke.cancelled = true;
        }

        // Runs the routine to its first yield; WaitForSeconds waits on scaled time, anything else
        // for the next frame.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
            return new Coroutine();
        }

        static void Resume(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            routine.stopped |= !more;
            routine.frame = frameCount;
            routine.resumeAt = Time.now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        static void RunCoroutines()
        {
            foreach (var routine in routines.ToArray())
                if (!routine.stopped && frameCount > routine.frame && Time.now + 1e-9 >= routine.resumeAt)
                    Resume(routine);
            routines.RemoveAll(r => r.stopped);
        }

        internal static void StopCoroutines(Behaviour owner, IEnumerator body)
        {
            foreach (var routine in routines.Where(r => r.owner == owner && (body == null || r.body == body)))
                routine.stopped = true;
        }
    }

    public static class Time
    {
        internal static double now;

        public static float time { get { return (float)now; } }
        /// <summary>
        /// Set once per frame, so FixedUpdate reads the frame's deltaTime and time here, where
        /// Unity gives fixedDeltaTime and fixedTime.
        /// </summary>
        public static float deltaTime { get; internal set; }
        // At 0, time, physics, invokes and coroutines stand still; Update still runs.
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Holds only the three keys these scripts read; Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode
    {
        R,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>(), down = new HashSet<string>();

        // The stand-in's own: the host holds or releases a key (a KeyCode name) or a button.
        public static void Set(string name, bool isHeld)
        {
            if (isHeld)
                held.Add(name);
            else
                held.Remove(name);
        }

        internal static void BeginFrame()
        {
            down = new HashSet<string>(held.Except(before));
        }

        internal static void EndFrame()
        {
            before = new HashSet<string>(held);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key.ToString());
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key.ToString());
        }

        /// <summary>
        /// Any name is accepted here, and one that is not held gives false; Unity throws an
        /// ArgumentException for a button not set up in its Input Manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.Resource(path);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Kept in a plain file in the working directory, so values outlast the program.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                return values ??= File.Exists(FileName)
                    ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Writes the file on every call, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The upper bound is excluded.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
        }

        /// <summary>
        /// Unity includes the maximum. Here the draw is below 1 before the cast to float, so the
        /// maximum can turn up only through rounding.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}
