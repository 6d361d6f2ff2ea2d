// Stand-in for the engine's player loop (see shared/engine.md), with the host calls that the start
// (example/) and the tests use: RegisterScene, LoadScene, Frame, Run and MarkPrefab. It sends the
// engine's messages by method name, private methods too, and runs the flat-ground physics.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Component> physical = new List<Component>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly RenderTexture screenSource = new RenderTexture("source"), screenTarget = new RenderTexture("target");
        static bool loading;
        static string pendingScene;
        internal static double time;
        internal static long frame;

        /// <summary>Registers a scene builder; its build index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
                scenes.Add((name, build));
            else
                scenes[index] = (name, build);
        }

        internal static string SceneName(int buildIndex) => scenes[buildIndex].name;

        internal static void RequestLoad(string name) => pendingScene = name;

        /// <summary>
        /// Destroys the current scene and builds the named one; every Awake runs once the whole
        /// scene is built.
        /// </summary>
        public static void LoadScene(string name)
        {
            // Unity sends OnDisable and OnDestroy to the objects it unloads; here they are only
            // marked destroyed, which makes == null true for them.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            physical.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            loading = true;
            try
            {
                scenes.Find(s => s.name == name).build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    AwakeHierarchy(go);
        }

        /// <summary>Keeps the object and its children out of the scene: no messages, no physics.</summary>
        public static void MarkPrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                physical.Remove(c);
                if (c is MonoBehaviour mb)
                    behaviours.Remove(mb);
            }
            foreach (Transform child in go.transform.children)
                MarkPrefab(child.gameObject);
        }

        /// <summary>Runs the game for this many seconds of game time, in frames of the given step.</summary>
        public static void Run(float seconds, float step = 1 / 60f)
        {
            for (int frames = (int)Math.Round(seconds / step); frames > 0; frames--)
                Frame(step);
        }

        /// <summary>
        /// One frame: Start, FixedUpdate, physics, Update, due Invokes and coroutines, LateUpdate,
        /// OnRenderImage on the cameras, then a scene load that the game asked for.
        /// </summary>
        public static void Frame(float step = 1 / 60f)
        {
            frame++;
            time += step;
            Time.deltaTime = step;
            ForLive(b => { }); // Start, for those that have not had it
            // FixedUpdate runs once per frame with the frame's step, where Unity runs it zero or
            // more times at its fixed timestep.
            ForLive(b => Send(b, "FixedUpdate"));
            PhysicsStep(step);
            ForLive(b => Send(b, "Update"));
            RunInvokes();
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && frame >= c.resumeFrame && time + 1e-6 >= c.resumeAt)
                    c.Advance();
            coroutines.RemoveAll(c => c.done);
            ForLive(b => Send(b, "LateUpdate"));
            ForLive(b =>
            {
                // The same two fixed textures are passed every frame, where Unity passes the
                // camera's rendered image.
                if (b.GetComponent<Camera>() is Camera cam && cam.enabled)
                    Send(b, "OnRenderImage", screenSource, screenTarget);
            });
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Calls the action on each active, enabled behaviour, after its Start.</summary>
        static void ForLive(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy)
                    continue;
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
                action(b);
            }
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                    Awake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                AwakeHierarchy(child.gameObject);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (loading || mb.awoken || mb.gameObject.prefab)
                return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static void StopCoroutinesIn(GameObject go)
        {
            foreach (Coroutine c in coroutines)
                for (Transform t = c.owner.transform; t != null; t = t.parent)
                    if (t.gameObject == go)
                        c.done = true;
        }

        internal static void Send(MonoBehaviour target, string method, params object[] args)
        {
            if (!methods.TryGetValue((target.GetType(), method), out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                                   mi => mi.Name == method);
                methods[(target.GetType(), method)] = m;
            }
            try
            {
                m?.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
            public bool cancelled;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) =>
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (Invocation i in invokes)
                if (i.owner == owner && i.method == method)
                    i.cancelled = true;
        }

        /// <summary>Runs what is due; a repeat shorter than the frame catches up.</summary>
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
                while (!i.cancelled && !i.owner.destroyed && i.due <= time + 1e-6)
                {
                    if (i.rate > 0)
                        i.due += i.rate;
                    else
                        i.cancelled = true;
                    Send(i.owner, i.method);
                }
            invokes.RemoveAll(i => i.cancelled);
        }

        internal static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (Component c in physical)
                if (c is Collider col && c.gameObject.activeInHierarchy)
                    list.Add(col);
            return list;
        }

        /// <summary>
        /// Moves bodies and agents, then tests every pair in which one object has a Rigidbody: a
        /// pair that starts to overlap gets OnTriggerEnter (either is a trigger) or
        /// OnCollisionEnter on both objects; a trigger pair that parts gets OnTriggerExit.
        /// </summary>
        static void PhysicsStep(float step)
        {
            foreach (Component c in physical.ToArray())
                if (c.gameObject.activeInHierarchy)
                {
                    if (c is Rigidbody rigidbody)
                        rigidbody.Move(step);
                    else if (c is NavMeshAgent agent && agent.enabled)
                        agent.Move(step);
                }
            List<Collider> colliders = LiveColliders();
            int n = colliders.Count;
            var body = new bool[n];
            var centre = new Vector3[n];
            var radius = new float[n];
            for (int i = 0; i < n; i++)
            {
                // Only a Rigidbody on the collider's own object counts; Unity also counts a
                // Rigidbody on a parent object.
                body[i] = colliders[i].GetComponent<Rigidbody>() != null;
                centre[i] = colliders[i].transform.position;
                // Every collider acts as a sphere around its object's position with this radius,
                // whatever its shape would be in Unity.
                radius[i] = colliders[i].WorldRadius;
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < n; i++)
                if (body[i])
                    for (int j = 0; j < n; j++)
                        if (j != i && !(body[j] && j < i) && colliders[i].gameObject != colliders[j].gameObject
                            && Vector3.Distance(centre[i], centre[j]) < radius[i] + radius[j])
                            now.Add(i < j ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]));
            // No Stay messages and no OnCollisionExit are sent, unlike Unity.
            foreach (var (a, b) in now)
                if (!touching.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    if (a.isTrigger || b.isTrigger)
                    {
                        // Messages reach only the colliders' own objects; Unity also sends them to
                        // the object of the attached Rigidbody.
                        SendAll(a.gameObject, "OnTriggerEnter", b);
                        SendAll(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                        SendAll(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    SendAll(a.gameObject, "OnTriggerExit", b);
                    SendAll(b.gameObject, "OnTriggerExit", a);
                }
            touching = now;
        }

        static void SendAll(GameObject go, string method, object arg)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                    Send(mb, method, arg);
        }
    }
}
