// Stand-in for the Unity engine: the player loop. Unity can't run here, so the host (example/ or a
// test) registers the scenes, builds them in code and steps the game; this class holds what Unity
// keeps inside: the loaded objects, script messages, coroutines, Invokes, destroys, trigger
// contacts, scene loads, time and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float StepLength = 0.02f;
        public static readonly List<string> Log = new List<string>();

        internal class SceneRecord { public string name; public int buildIndex = -1; public bool loaded = true; }

        static readonly Dictionary<string, (int index, Action build)> registered = new Dictionary<string, (int, Action)>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static SceneRecord building;
        internal static SceneRecord activeScene = new SceneRecord { name = "Untitled" };
        internal static readonly SceneRecord keptScene = new SceneRecord { name = "DontDestroyOnLoad" };
        internal static long stepIndex;
        internal static double time, unscaledTime;
        internal static float deltaTime = StepLength;
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static bool tapNow, tapNext;
        internal static Vector3 mousePosition;

        public static void RegisterScene(string name, int buildIndex, Action build) { registered[name] = (buildIndex, build); }

        // An object of no scene: it gets no messages and is not found, until instantiated.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_Scene = null;
            return go;
        }

        // Input held for the next step only.
        public static void PressKey(KeyCode key) { keysNext.Add(key); }
        public static void Tap(Vector3 screenPoint) { tapNext = true; mousePosition = screenPoint; }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / StepLength); i > 0; i--) Step();
        }

        public static void Step()
        {
            stepIndex++;
            deltaTime = StepLength * Time.timeScale;
            time += deltaTime;
            unscaledTime += StepLength;
            keysNow = keysNext;
            keysNext = new HashSet<KeyCode>();
            tapNow = tapNext;
            tapNext = false;
            for (bool started = true; started; )
            {
                started = false;
                foreach (MonoBehaviour mb in Scripts())
                    if (mb.m_On && !mb.m_Started)
                    {
                        mb.m_Started = started = true;
                        Send(mb, "Start");
                    }
            }
            // FixedUpdate runs once per step whenever time moves. Unity runs it once per fixed
            // timestep of scaled time, so at a timeScale of 0.5 it would come about every other
            // frame, not every step as here.
            if (Time.timeScale > 0) SendToStarted("FixedUpdate");
            Triggers();
            SendToStarted("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !Ready(co)) continue;
                if (co.invokeMethod == null) Advance(co);
                else
                {
                    co.done = true;
                    Send(co.owner, co.invokeMethod);
                }
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Object o in pendingDestroy.ToArray()) Destroy(o);
            pendingDestroy.Clear();
            foreach (AsyncOperation op in pendingLoads.ToArray())
            {
                if (op.createdStep >= stepIndex) continue;
                op.progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                pendingLoads.Remove(op);
                Load(op.sceneName);
                op.progress = 1f;
                op.isDone = true;
            }
            keysNow.Clear();
            tapNow = false;
        }

        // Loads a scene at once: the active scene's objects go (but those kept on load), the new
        // scene is built, then its scripts get Awake and OnEnable, as when Unity loads a scene file.
        public static void Load(string name)
        {
            foreach (GameObject go in RootObjects(activeScene)) DestroyTree(go);
            activeScene.loaded = false;
            (int index, Action build) entry;
            bool known = registered.TryGetValue(name, out entry);
            SceneRecord scene = new SceneRecord { name = name, buildIndex = known ? entry.index : -1, loaded = false };
            activeScene = building = scene;
            try
            {
                // A name that was never registered still loads here, as an empty scene with build
                // index -1. Unity logs an error for a scene that is not in the build and loads
                // nothing.
                if (known) entry.build();
            }
            finally
            {
                building = null;
                scene.loaded = true;
            }
            Debug.Log("Loaded scene " + name);
            foreach (GameObject go in objects.ToArray())
                if (SceneOf(go) == scene)
                    foreach (Component c in go.components.ToArray()) Refresh(c);
        }

        // As when Unity quits.
        public static void Quit()
        {
            // Only OnApplicationQuit is sent. On quit, Unity then also destroys the objects, so
            // scripts get OnDisable and OnDestroy as well.
            foreach (MonoBehaviour mb in Scripts())
                if (mb.m_On) Send(mb, "OnApplicationQuit");
        }

        // For tests: unloads everything (scripts get OnDisable) and starts the clock again.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyTree(go);
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            contacts.Clear();
            building = null;
            activeScene = new SceneRecord { name = "Untitled" };
            stepIndex = 0;
            time = unscaledTime = 0;
            Time.timeScale = 1;
            deltaTime = StepLength;
            keysNext.Clear();
            tapNext = false;
            Log.Clear();
            Application.OpenedURLs.Clear();
            Handheld.PlayedMovies.Clear();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.m_Scene = building ?? activeScene;
        }

        static SceneRecord SceneOf(GameObject go) { return go.transform.root.gameObject.m_Scene; }

        static bool Live(GameObject go)
        {
            SceneRecord scene = SceneOf(go);
            return !go.m_Destroyed && scene != null && scene.loaded;
        }

        internal static List<GameObject> LiveObjects() { return objects.FindAll(Live); }

        internal static GameObject[] RootObjects(SceneRecord scene)
        {
            return objects.FindAll(go => !go.m_Destroyed && go.transform.m_Parent == null && go.m_Scene == scene).ToArray();
        }

        // The components of type T on the active objects of the loaded scenes.
        internal static List<T> Active<T>()
        {
            List<T> list = new List<T>();
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy) list.AddRange(go.components.OfType<T>());
            return list;
        }

        static List<MonoBehaviour> Scripts() { return Active<MonoBehaviour>(); }

        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in Scripts())
                if (mb.m_On && mb.m_Started) Send(mb, message);
        }

        // Script messages are found by name on the script's own classes, whatever their access.
        static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = Array.Find(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == name);
            return methods[(type, name)] = found;
        }

        // An exception in a script is logged and the step goes on, as in Unity.
        static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try
            {
                if (m.Invoke(mb, args) is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // Awake on first activation, OnEnable and OnDisable as the script turns on and off.
        internal static void Refresh(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (ReferenceEquals(mb, null)) return;
            GameObject go = mb.gameObject;
            if (Live(go) && go.activeInHierarchy && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            bool on = !mb.m_Destroyed && Live(go) && go.activeInHierarchy && mb.enabled;
            if (on != mb.m_On)
            {
                mb.m_On = on;
                Send(mb, on ? "OnEnable" : "OnDisable");
            }
            if (!go.activeInHierarchy || mb.m_Destroyed) StopCoroutines(mb, true);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) RefreshTree(child.gameObject);
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            SceneRecord scene = SceneOf(t.gameObject);
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            t.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(t);
            else t.gameObject.m_Scene = scene;
            RefreshTree(t.gameObject);
        }

        internal static bool NeedsRect(Type type)
        {
            return typeof(UI.Graphic).IsAssignableFrom(type) || typeof(UI.Selectable).IsAssignableFrom(type);
        }

        // UI objects carry a RectTransform in place of the Transform, as in Unity.
        internal static void MakeRect(GameObject go)
        {
            Transform old = go.m_Transform;
            if (old is RectTransform) return;
            RectTransform rect = new RectTransform();
            rect.gameObject = go;
            rect.CopyPose(old);
            rect.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rect;
            rect.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rect.m_Children) child.m_Parent = rect;
            go.components[go.components.IndexOf(old)] = rect;
            go.m_Transform = rect;
            old.m_Destroyed = true;
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.m_Scene = keptScene;
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (obj) pendingDestroy.Add(obj);
        }

        static void Destroy(Object o)
        {
            // Destroying a Transform is skipped without a word here; Unity logs an error that the
            // transform component can't be destroyed.
            if (o.m_Destroyed || o is Transform) return;
            if (o is GameObject) DestroyTree((GameObject)o);
            else if (o is Component)
            {
                o.m_Destroyed = true;
                Refresh((Component)o);
                ((Component)o).gameObject.components.Remove((Component)o);
            }
            else o.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Gather(go, tree);
            // Scripts in the tree get OnDisable through Refresh, but never OnDestroy, which Unity
            // sends to each awoken script it destroys.
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                {
                    c.m_Destroyed = true;
                    Refresh(c);
                }
            foreach (GameObject g in tree)
            {
                g.m_Destroyed = true;
                objects.Remove(g);
            }
            if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
        }

        static void Gather(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.m_Children) Gather(child.gameObject, tree);
        }

        // Copies the object, its children and components; references inside the copied tree
        // point at the copies.
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CopyAsset();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position ?? source.transform.position;
            clone.transform.rotation = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            RefreshTree(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.m_Active = source.m_Active;
            if (source.transform is RectTransform) MakeRect(clone);
            clone.transform.CopyPose(source.transform);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            if (parent != null)
            {
                clone.transform.m_Parent = parent;
                parent.m_Children.Add(clone.transform);
            }
            foreach (Transform child in source.transform.m_Children) CloneTree(child.gameObject, clone.transform, map);
            return clone;
        }

        // Serialized fields only (public, or marked SerializeField), as Unity copies them.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
            if (value is Array)
            {
                Array copy = (Array)((Array)value).Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        // A coroutine runs to its first yield at once; an inactive object can't start one.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                MethodInfo m = FindMethod(owner.GetType(), methodName);
                if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                {
                    Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                    return null;
                }
                routine = (IEnumerator)m.Invoke(owner, null);
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float seconds)
        {
            coroutines.Add(new Coroutine { owner = owner, invokeMethod = methodName, waitFor = new WaitForSeconds(seconds), resumeAt = time + seconds, yieldedAtStep = stepIndex });
        }

        internal static void StopCoroutines(MonoBehaviour owner, bool invokesToo)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, owner) && (invokesToo || co.invokeMethod == null)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                co.done = !co.routine.MoveNext();
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
            }
            if (co.done) return;
            object wait = co.routine.Current;
            co.yieldedAtStep = stepIndex;
            if (wait is WaitForSeconds) co.resumeAt = time + ((WaitForSeconds)wait).seconds;
            else if (wait is WaitForSecondsRealtime) co.resumeAt = unscaledTime + ((WaitForSecondsRealtime)wait).seconds;
            else if (wait is IEnumerator) wait = StartCoroutine(co.owner, (IEnumerator)wait, null);
            co.waitFor = wait;
        }

        // WaitForSeconds counts scaled time, WaitForSecondsRealtime unscaled; anything else waits a step.
        static bool Ready(Coroutine co)
        {
            if (co.yieldedAtStep >= stepIndex) return false;
            if (co.waitFor is WaitForSeconds) return time >= co.resumeAt - 1e-6;
            if (co.waitFor is WaitForSecondsRealtime) return unscaledTime >= co.resumeAt - 1e-6;
            if (co.waitFor is AsyncOperation) return ((AsyncOperation)co.waitFor).isDone;
            if (co.waitFor is Coroutine) return ((Coroutine)co.waitFor).done;
            // WaitForFixedUpdate and WaitForEndOfFrame also fall through to here, so they resume
            // after the next step's Update rather than at the point in the frame where Unity
            // resumes them.
            return true;
        }

        internal static List<Collider> Colliders() { return Active<Collider>().FindAll(c => c.enabled); }

        // When two colliders start to overlap, both objects' scripts get OnTriggerEnter.
        static void Triggers()
        {
            // Only OnTriggerEnter is sent, for any two enabled colliders on different objects,
            // with no isTrigger flag or Rigidbody needed. Unity needs a Rigidbody on one side, and
            // it also sends OnTriggerStay and OnTriggerExit.
            List<Collider> list = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                {
                    Collider a = list[i], b = list[j];
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b))) entered.Add((a, b));
                }
            contacts = now;
            foreach ((Collider a, Collider b) in entered)
            {
                SendTrigger(a.gameObject, b);
                SendTrigger(b.gameObject, a);
            }
        }

        static void SendTrigger(GameObject go, Collider other)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) Send((MonoBehaviour)c, "OnTriggerEnter", other);
        }

        // SceneManager.LoadScene takes effect at the end of the step; LoadSceneAsync a step later.
        internal static AsyncOperation LoadLater(string name, bool async)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name, createdStep = async ? stepIndex : stepIndex - 1 };
            pendingLoads.Add(op);
            return op;
        }

        internal static string SceneName(int buildIndex)
        {
            return registered.FirstOrDefault(pair => pair.Value.index == buildIndex).Key;
        }
    }
}
