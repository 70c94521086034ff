// Stand-in for the Unity engine's player loop: what the host program (example/, tests) drives.
// It loads a scene from a builder method, sends the script messages, runs frames on game time,
// steps the 2D/3D overlap physics, resumes coroutines and passes on input, quit, pause and focus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
        static int created;
        static bool loading;
        static int sceneToLoad = -1;
        static bool quitRequested;
        static double clock;
        static int physicsSteps;

        /// <summary>The build scenes by index, each a method that creates its objects.</summary>
        public static readonly List<Action> buildScenes = new List<Action>();
        /// <summary>User layers beside Unity's built-in ones.</summary>
        public static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };
        /// <summary>Every error logged, exceptions thrown by scripts included.</summary>
        public static readonly List<string> errors = new List<string>();
        public static int frameCount { get; private set; }
        public static bool hasQuit { get; private set; }
        public static IList<GameObject> sceneRoots { get { return roots; } }

        public static void LoadScene(int index)
        {
            // Old objects are only marked destroyed here; no OnDisable or OnDestroy is sent to
            // them, unlike a Unity scene load.
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject o in GameObject.SelfAndDescendants(root, true)) o.destroyed = true;
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            touching.Clear();
            loading = true;
            hasQuit = false;
            try { buildScenes[index](); }
            finally { loading = false; }
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) Wake(behaviour);
        }

        /// <summary>Runs one frame of dt seconds of game time.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            clock += dt;
            Time.deltaTime = dt;
            Time.time = (float)clock;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started || !b.awoken || !b.isActiveAndEnabled) continue;
                b.started = true;
                Send(b, "Start");
            }
            // One physics step runs each frame whatever dt is, and no FixedUpdate or LateUpdate is
            // sent, whereas Unity runs fixed steps by fixedDeltaTime and sends FixedUpdate before
            // each.
            StepPhysics();
            physicsSteps++;
            Resume(true);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            Resume(false);
            Input.pressed = Input.released = false;
            if (quitRequested)
            {
                quitRequested = false;
                Broadcast("OnApplicationQuit");
                hasQuit = true;
            }
            else if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                LoadScene(index);
            }
        }

        public static void MoveMouse(Vector3 screenPoint) { Input.mousePosition = screenPoint; }
        /// <summary>The button goes down (or up) on the next frame.</summary>
        public static void PressMouse() { Input.pressed = true; }
        public static void ReleaseMouse() { Input.released = true; }
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
        public static void Focus(bool focused) { Broadcast("OnApplicationFocus", focused); }
        /// <summary>As Application.Quit: OnApplicationQuit goes out after the current (or next) frame.</summary>
        public static void Quit() { quitRequested = true; }
        internal static void RequestScene(int index) { sceneToLoad = index; }

        /// <summary>The object at a path of names from a root, such as "Map/Mines".</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            GameObject found = roots.FirstOrDefault(o => o.name == names[0]);
            for (int i = 1; i < names.Length && found != null; i++)
                found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(o => o.name == names[i]);
            return found;
        }

        public static string PathOf(GameObject o)
        {
            return o.transform.parent == null ? o.name : PathOf(o.transform.parent.gameObject) + "/" + o.name;
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviour.order = created++;
            behaviours.Add(behaviour);
            if (!loading) Wake(behaviour);
        }

        internal static void Activated(GameObject root)
        {
            if (loading) return;
            foreach (MonoBehaviour b in InTree(root)) Wake(b);
        }

        internal static void Deactivated(GameObject root)
        {
            // Only coroutines stop here; Unity also sends OnDisable to each enabled behaviour that
            // is deactivated.
            HashSet<MonoBehaviour> owners = new HashSet<MonoBehaviour>(InTree(root));
            foreach (Coroutine c in coroutines.Where(c => owners.Contains(c.owner)).ToArray())
            {
                c.finished = true;
                coroutines.Remove(c);
            }
        }

        static IEnumerable<MonoBehaviour> InTree(GameObject root)
        {
            return GameObject.SelfAndDescendants(root, true).SelectMany(o => o.components.OfType<MonoBehaviour>()).OrderBy(b => b.order).ToArray();
        }

        // Awake once when the object is first active, then OnEnable on each activation.
        static void Wake(MonoBehaviour b)
        {
            if (!b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.isActiveAndEnabled) Send(b, message, args);
        }

        static void SendToObject(GameObject o, string message, object arg)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                if (b.isActiveAndEnabled) Send(b, message, arg);
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method;
            if (!methods.TryGetValue((b.GetType(), message), out method))
            {
                // Only a method with exactly as many parameters as arguments is found, so a
                // parameterless OnCollisionStay2D or OnTriggerEnter is never called here, though
                // Unity calls those.
                method = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[(b.GetType(), message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (c.routine.MoveNext())
                {
                    c.waitingFor = c.routine.Current;
                    c.sinceFrame = frameCount;
                    c.sincePhysics = physicsSteps;
                    c.sinceTime = clock;
                    return;
                }
            }
            catch (Exception e) { Debug.LogError(e); }
            c.finished = true;
            coroutines.Remove(c);
        }

        static void Resume(bool afterPhysics)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                // WaitForFixedUpdate resumes after the first physics step that follows the yield.
                if (c.finished || (c.waitingFor is WaitForFixedUpdate) != afterPhysics) continue;
                WaitForSeconds seconds = c.waitingFor as WaitForSeconds;
                WWW www = c.waitingFor as WWW;
                bool due = seconds != null ? clock + 1e-4 >= c.sinceTime + seconds.seconds
                    : www != null ? www.isDone
                    : afterPhysics ? physicsSteps > c.sincePhysics
                    : frameCount > c.sinceFrame;
                if (due) Step(c);
            }
        }

        // Overlaps of active BoxCollider2Ds send OnCollisionStay2D each step and OnCollisionExit2D
        // once when they part; overlaps of BoxColliders where one is a trigger send
        // OnTriggerEnter and OnTriggerExit.
        static void StepPhysics()
        {
            // No Rigidbody is needed for these messages here, unlike Unity, and OnCollisionEnter2D
            // and OnTriggerStay are never sent.
            Component[] colliders = roots.ToArray()
                .SelectMany(r => r.GetComponentsInChildren<Component>())
                .Where(c => (c is BoxCollider2D || c is BoxCollider) && ((Behaviour)c).enabled).ToArray();
            HashSet<(Component, Component)> now = new HashSet<(Component, Component)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now)
            {
                if (a is BoxCollider2D)
                {
                    SendToObject(a.gameObject, "OnCollisionStay2D", new Collision2D((Collider2D)b));
                    SendToObject(b.gameObject, "OnCollisionStay2D", new Collision2D((Collider2D)a));
                }
                else if (!touching.Contains((a, b)))
                {
                    SendToObject(a.gameObject, "OnTriggerEnter", b);
                    SendToObject(b.gameObject, "OnTriggerEnter", a);
                }
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToArray())
            {
                string message = a is BoxCollider2D ? "OnCollisionExit2D" : "OnTriggerExit";
                object toA = a is BoxCollider2D ? new Collision2D((Collider2D)b) : (object)b;
                object toB = a is BoxCollider2D ? new Collision2D((Collider2D)a) : (object)a;
                if (a) SendToObject(a.gameObject, message, toA);
                if (b) SendToObject(b.gameObject, message, toB);
            }
            touching = now;
        }

        static bool Overlap(Component a, Component b)
        {
            if (a is BoxCollider2D && b is BoxCollider2D)
                return Holds(a.transform.position, ((BoxCollider2D)a).size + ((BoxCollider2D)b).size, b.transform.position);
            BoxCollider x = a as BoxCollider, y = b as BoxCollider;
            if (x == null || y == null || !(x.isTrigger || y.isTrigger)) return false;
            Vector3 d = x.transform.position - y.transform.position, s = x.size + y.size;
            return Math.Abs(d.x) * 2 <= s.x && Math.Abs(d.y) * 2 <= s.y && Math.Abs(d.z) * 2 <= s.z;
        }

        internal static bool Holds(Vector2 centre, Vector2 size, Vector2 point)
        {
            return Math.Abs(point.x - centre.x) * 2 <= size.x && Math.Abs(point.y - centre.y) * 2 <= size.y;
        }
    }
}
