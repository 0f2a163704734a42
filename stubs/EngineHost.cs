// Stand-in for the Unity engine: the player loop that a host program drives. Not Unity itself.
// It keeps the scene list and the live objects, loads scenes at the end of a frame, calls the
// scripts' lifecycle methods by name, runs coroutines and Invoke, and prints the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameSeconds = 1 / 30f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, object wait, float until, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, object, float, int)>();
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<string> log = new List<string>();
        internal static bool building;
        internal static int loadedLevel = -1, pendingLevel = -1;
        internal static AsyncOperation loading = new AsyncOperation();

        public static void Print(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        // Clears the objects, time, input, saved settings and the console, for a fresh run.
        public static void Reset()
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            scenes.Clear();
            log.Clear();
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            Input.pending.Clear();
            Input.axes.Clear();
            Input.acceleration = Vector3.zero;
            GUI.click = GUI.hold = null;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            loadedLevel = pendingLevel = -1;
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        // A name, or a path "Parent/Child"; with inactive true, inactive objects are found too.
        public static GameObject Find(string path, bool inactive)
        {
            var names = path.Split('/');
            var found = objects.Where(g => g.name == names[0] && (names.Length == 1 || g.transform.parent == null));
            foreach (var name in names.Skip(1))
                found = found.SelectMany(g => g.transform.children).Select(t => t.gameObject).Where(g => g.name == name);
            return found.Where(g => inactive || g.activeInHierarchy).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        }

        // Runs build with lifecycle calls held back, then wakes every active object it made.
        public static void Build(Action build)
        {
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (var behaviour in Behaviours(Active()).Where(b => !b.awoken))
                Awaken(behaviour);
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
                Print($"Error: scene {index} couldn't be loaded: it is not in the scene list");
            else
                pendingLevel = index;
        }

        // Loads the requested scene now; the player loop calls it at the end of a frame.
        public static void LoadPending()
        {
            if (pendingLevel < 0)
                return;
            int index = pendingLevel;
            pendingLevel = -1;
            // Objects are dropped without OnDisable or OnDestroy on their scripts, unlike Unity,
            // which calls both on scripts it destroys.
            foreach (var gone in objects.Where(g => !g.Root().kept).ToList())
            {
                gone.destroyed = true;
                objects.Remove(gone);
            }
            loadedLevel = index;
            Print("Loaded scene " + scenes[index].name);
            Build(scenes[index].build);
            loading.isDone = true;
            loading = new AsyncOperation();
        }

        public static void PressKey(KeyCode key, bool down) => Input.pending.Add((key, down));

        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        public static void Click(float x, float y) => GUI.click = new Vector2(x, y);

        public static void Hold(Vector2? point) => GUI.hold = point;

        public static void Frame()
        {
            foreach (var (key, down) in Input.pending)
                if (down ? Input.held.Add(key) : Input.held.Remove(key))
                    (down ? Input.down : Input.up).Add(key);
            Input.pending.Clear();
            Time.frameCount++;
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Each(null);
            // FixedUpdate runs at most once per frame of FrameSeconds, and not at all when
            // timeScale is 0, unlike Unity, which runs it as many times as fixedDeltaTime steps
            // fit into the elapsed time.
            if (Time.timeScale > 0)
                Each("FixedUpdate");
            Each("Update");
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner)
                    Call(invoke.owner, invoke.method);
            }
            foreach (var co in coroutines.ToList())
                if (!co.owner)
                    coroutines.Remove(co);
                else if (co.frame < Time.frameCount && Ready(co.wait, co.until))
                {
                    coroutines.Remove(co);
                    Step(co.owner, co.routine);
                }
            Each("LateUpdate");
            GUI.drawn.Clear();
            // OnGUI is called once per frame, unlike Unity, which calls it once for each GUI
            // event, such as a layout pass, a repaint or an input event.
            Each("OnGUI");
            GUI.click = null;
            Input.down.Clear();
            Input.up.Clear();
            LoadPending();
        }

        static bool Ready(object wait, float until) => wait is AsyncOperation op ? op.isDone : Time.time >= until;

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> from) =>
            from.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        // Start comes once, before a behaviour's first call of the frame.
        static void Each(string method)
        {
            foreach (var behaviour in Behaviours(objects))
            {
                if (!behaviour || !behaviour.gameObject.activeInHierarchy)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                if (method == "OnGUI")
                {
                    GUI.matrix = Matrix4x4.identity;
                    GUI.skin = null;
                }
                if (method != null && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, method);
            }
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Call(behaviour, "Awake");
            Call(behaviour, "OnEnable");
        }

        internal static void Enable(GameObject go)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>())
                if (behaviour.awoken)
                    Call(behaviour, "OnEnable");
                else
                    Awaken(behaviour);
            foreach (var child in go.transform.children.Where(t => t.gameObject.activeSelf).ToList())
                Enable(child.gameObject);
        }

        // Calls a script's method by name, public or not; returns false when it has none.
        public static bool Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            var info = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= args.Length);
            if (info == null)
                return false;
            try
            {
                if (info.Invoke(behaviour, args.Take(info.GetParameters().Length).ToArray()) is IEnumerator routine)
                    StartCoroutine(behaviour, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(behaviour, method, e.InnerException);
            }
            return true;
        }

        static void Report(MonoBehaviour behaviour, string method, Exception e) =>
            Print($"{e.GetType().Name}: {e.Message} (in {behaviour.GetType().Name}.{method})");

        internal static void SendMessage(GameObject go, string method, object value)
        {
            bool received = false;
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
                received |= Call(behaviour, method, value);
            if (!received)
                Print($"Error: SendMessage {method} has no receiver! (on {go.name})");
        }

        // Calls a physics callback on the scripts of an active object.
        public static void Notify(GameObject go, string method, object arg)
        {
            if (go.activeInHierarchy)
                foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
                    Call(behaviour, method, arg);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Step(owner, routine);

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Report(owner, "coroutine", e);
                return;
            }
            var wait = routine.Current;
            // A yielded IEnumerator is not run as a nested coroutine here. It only waits until the
            // next frame, since its until is 0. Unity would run it and resume the outer routine
            // only after it ends.
            float until = wait is WaitForSeconds seconds ? Time.time + seconds.seconds : 0;
            coroutines.Add((owner, routine, wait, until, Time.frameCount));
        }
    }
}
