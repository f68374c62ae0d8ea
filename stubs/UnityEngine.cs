/*
 * Stand-in for the Unity engine (namespace UnityEngine), which cannot be had outside the Unity
 * editor. It holds the called members only: objects, components and a deterministic player loop
 * that the host program (the static class Engine) drives one fixed frame at a time, scenes opened
 * through builders that the host registers, coroutines, Invoke, SendMessage, the Transform
 * hierarchy, vector and quaternion math, simple box and sphere colliders for raycasts and trigger
 * events, a camera with world/screen conversion, and touches and keys that the host sets. Nothing
 * is rendered and no sound is played.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: frames, scenes, input and the object registry.</summary>
    public static class Engine
    {
        public static float FrameStep = 1f / 60f;
        public static int Frame;
        public static bool QuitRequested;
        public static Action<string> Output = Console.WriteLine;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static bool loading;
        internal static bool creatingPrefab;
        internal static readonly List<Component> deferredAwake = new List<Component>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
        public static event Action AfterFrame;

        /// <summary>Forgets every object, scene, tween and setting, as a fresh start of the player.</summary>
        public static void Reset()
        {
            Objects.Clear(); Scenes.Clear(); deferredAwake.Clear(); invokes.Clear(); coroutines.Clear(); triggerPairs.Clear();
            pendingScene = null; loading = false; creatingPrefab = false; Frame = 0; QuitRequested = false; AfterFrame = null;
            Time.Reset(); Input.Reset(); LeanTween.Reset(); Application.loadedLevelName = "";
            Screen.width = 1920; Screen.height = 1080; Random.InitState(0);
        }

        public static void RegisterScene(string name, Action builder) { Scenes[name] = builder; }

        /// <summary>Builds a prefab: objects created inside are kept out of the scene and get no callbacks until cloned.</summary>
        public static T Prefab<T>(Func<T> build)
        {
            bool was = creatingPrefab;
            creatingPrefab = true;
            try { return build(); } finally { creatingPrefab = was; }
        }

        public static IEnumerable<GameObject> SceneObjects => Objects.Where(o => !o.destroyed).ToList();

        internal static void Log(string text) { Output?.Invoke(text); }

        internal static void Call(Action a, Object context)
        {
            try { a(); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e, context); }
            catch (Exception e) { LogException(e, context); }
        }

        static void LogException(Exception e, Object context)
        {
            Log(e.GetType().Name + ": " + e.Message + (context != null ? " (" + context.name + ")" : "") + "\n" + e.StackTrace);
        }

        /// <summary>Opens a scene at once: as Unity does when it loads the first scene.</summary>
        public static void OpenScene(string name) { LoadScene(name, false); }

        internal static void LoadScene(string name, bool additive)
        {
            if (!Scenes.TryGetValue(name, out var builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (!additive)
            {
                foreach (var go in Objects.ToList())
                    if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) Object.DestroyImmediate(go);
                Application.loadedLevelName = name;
            }
            bool was = loading;
            loading = true;
            try { Call(builder, null); }
            finally { loading = was; }
            // Awake for components made while a scene builder runs waits until the outermost
            // builder is done. Unity calls Awake inside AddComponent or Instantiate itself.
            if (!loading) RunDeferredAwake();
            if (!additive)
                foreach (var go in Objects.ToList())
                    if (!go.destroyed && go.activeInHierarchy) go.SendMessage("OnLevelWasLoaded", Frame);
        }

        internal static void RunDeferredAwake()
        {
            while (deferredAwake.Count > 0)
            {
                var batch = deferredAwake.ToList();
                deferredAwake.Clear();
                foreach (var c in batch)
                    if (!c.destroyed && c.gameObject.activeInHierarchy) c.Activate();
            }
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step()
        {
            if (pendingScene != null)
            {
                var s = pendingScene; pendingScene = null;
                LoadScene(s, false);
            }
            Frame++;
            Time.Advance(FrameStep);
            Physics.UpdateTriggers();
            foreach (var b in ActiveBehaviours()) if (b.IsRunning && !b.started) { b.started = true; b.Send("Start"); }
            foreach (var b in ActiveBehaviours()) if (b.IsRunning) b.Send("Update");
            RunInvokes();
            RunCoroutines();
            LeanTween.Update();
            foreach (var b in ActiveBehaviours()) if (b.IsRunning) b.Send("LateUpdate");
            Input.EndFrame();
            AfterFrame?.Invoke();
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in Objects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is MonoBehaviour m) list.Add(m);
            return list;
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time + 1e-5f < inv.due) continue;
                invokes.Remove(inv);
                inv.target.Send(inv.method);
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (Time.time + 1e-5f < co.resumeAt) continue;
                co.MoveNext();
            }
        }
    }

    internal class Invocation { public MonoBehaviour target; public string method; public float due; }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;

        internal void MoveNext()
        {
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool more = false;
                Engine.Call(() => more = top.MoveNext(), owner);
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                // WaitForSeconds counts scaled time, and a yielded IEnumerator runs to its end
                // first. Anything else, a yielded Coroutine included, resumes on the next frame,
                // whereas Unity makes a yielded Coroutine wait until that coroutine finishes.
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                else if (y is IEnumerator inner) { stack.Push(inner); continue; }
                else resumeAt = 0;
                return;
            }
            Engine.coroutines.Remove(this);
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.Objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            // The object goes at once, as with DestroyImmediate. Unity's Destroy waits until the
            // current frame's update is over, so the object stays usable until then.
            DestroyImmediate(o);
        }

        public static void DestroyImmediate(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyImmediate(c);
                go.destroyed = true;
                go.transform.SetParent(null, true);
                Engine.Objects.Remove(go);
            }
            else if (o is Component c && !c.destroyed)
            {
                if (c is Behaviour b && b.enabledSent) { b.enabledSent = false; b.Send("OnDisable"); }
                if (c.awoken) { c.awoken = false; c.Send("OnDestroy"); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Engine.invokes.RemoveAll(i => i.target == (object)c);
                Engine.coroutines.RemoveAll(k => k.owner == (object)c);
            }
            else if (o != null) o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        /// <summary>
        /// Only the one-argument form exists, and the clone sits at the root with the original's
        /// local position, rotation and scale as its world values. Unity keeps the original's world
        /// position and rotation and also offers overloads with a position, rotation or parent.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var srcGo = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<object, object>();
            var clone = CloneTree(srcGo, null, map);
            CopyFields(map);
            bool wasLoading = Engine.loading;
            clone.transform.SetParent(null, false);
            foreach (var c in clone.GetComponentsInChildren<Component>(true)) c.PendAwake();
            if (!wasLoading) Engine.RunDeferredAwake();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name + (parent == null ? "(Clone)" : ""), true);
            go.tag = src.tag; go.activeSelf = src.activeSelf; go.layer = src.layer;
            map[src] = go;
            var t = go.transform;
            if (src.transform is RectTransform) { t = go.ReplaceTransform(); }
            map[src.transform] = t;
            t.parent_ = parent; if (parent != null) parent.children.Add(t);
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            if (src.transform is RectTransform srt) ((RectTransform)t).anchoredPosition3D = srt.anchoredPosition3D;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).enabledField = b.enabledField;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Dictionary<object, object> map)
        {
            foreach (var pair in map.ToList())
            {
                if (!(pair.Key is Component src) || pair.Key is Transform) continue;
                for (var type = src.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Unity copies what it serializes: public and [SerializeField] fields; the stand-ins copy all their state.
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && type.Assembly != typeof(Object).Assembly) continue;
                        f.SetValue(pair.Value, Remap(f.GetValue(src), map));
                    }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            // Only generic lists get a copy with remapped items. Arrays and other objects held in
            // a field are shared by the original and the clone, while Unity gives the clone its
            // own copies of serialized arrays and serializable class instances.
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(item != null && map.TryGetValue(item, out var m) ? m : item);
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool dontDestroy;
        internal bool isPrefab;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool clone)
        {
            this.name = name;
            isPrefab = Engine.creatingPrefab;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!isPrefab) Engine.Objects.Add(this);
        }

        internal Transform ReplaceTransform()
        {
            var rt = new RectTransform { gameObject = this };
            components[components.IndexOf(transform)] = rt;
            rt.CopyFrom(transform);
            transform = rt;
            return rt;
        }

        public bool activeSelf { get => activeSelfField; internal set => activeSelfField = value; }
        public bool activeInHierarchy => !destroyed && !isPrefab && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value || destroyed) return;
            var before = GetComponentsInChildren<Component>(true).Select(c => (c, c.gameObject.activeInHierarchy)).ToList();
            activeSelfField = value;
            foreach (var (c, was) in before)
            {
                bool now = c.gameObject.activeInHierarchy;
                if (!was && now) c.PendAwake();
                else if (was && !now)
                {
                    if (c is Behaviour b && b.enabledSent) { b.enabledSent = false; b.Send("OnDisable"); }
                    Engine.coroutines.RemoveAll(k => k.owner == (object)c);
                }
            }
            if (!Engine.loading) Engine.RunDeferredAwake();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return ReplaceTransform();
            if (type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            c.PendAwake();
            if (!Engine.loading) Engine.RunDeferredAwake();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string method) => SendMessage(method, null, true);
        public void SendMessage(string method, object value) => SendMessage(method, value, false);
        /// <summary>
        /// A message that no component handles is dropped silently. Unity's SendMessage logs an
        /// error when there is no receiver, unless it is told not to require one.
        /// </summary>
        void SendMessage(string method, object value, bool noArg)
        {
            if (destroyed || !activeInHierarchy) return;
            foreach (var c in components.ToList()) c.Send(method, value, noArg);
        }
        public void SendMessageUpwards(string method, object value = null)
        {
            for (var t = transform; t != null; t = t.parent) t.gameObject.SendMessage(method, value, value == null);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.Trim('/').Split('/');
                var root = Find(parts[0]);
                var t = root ? root.transform : null;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Engine.Objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.tag == tag);

        /// <summary>
        /// This is a plain string comparison, so an undefined tag just gives false. Unity reports
        /// an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string value) => tag == value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        internal virtual void PendAwake()
        {
            if (gameObject.isPrefab) return;
            if (!Engine.deferredAwake.Contains(this)) Engine.deferredAwake.Add(this);
        }

        internal virtual void Activate()
        {
            if (!awoken) { awoken = true; Send("Awake"); }
        }

        internal void Send(string method, object value = null, bool noArg = true)
        {
            for (var type = GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == method && !x.IsGenericMethod && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => noArg ? -x.GetParameters().Length : x.GetParameters().Length).FirstOrDefault();
                if (m == null) continue;
                var ps = m.GetParameters();
                if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)) continue;
                object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                var self = this;
                Engine.Call(() => m.Invoke(self, args), this);
                return;
            }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string method) => gameObject.SendMessage(method);
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
        public void SendMessageUpwards(string method, object value = null) => gameObject.SendMessageUpwards(method, value);
        public bool CompareTag(string value) => gameObject.tag == value;
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        internal bool enabledSent;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                if (value && !enabledSent) { enabledSent = true; Send("OnEnable"); }
                else if (!value && enabledSent) { enabledSent = false; Send("OnDisable"); }
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;

        internal override void Activate()
        {
            base.Activate();
            if (!destroyed && enabledField && !enabledSent && gameObject.activeInHierarchy) { enabledSent = true; Send("OnEnable"); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal bool IsRunning => !destroyed && enabled && awoken && gameObject.activeInHierarchy;

        public void Invoke(string method, float time)
        {
            Engine.invokes.Add(new Invocation { target = this, method = method, due = Time.time + time });
        }
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.target == (object)this && i.method == method);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            co.MoveNext();
            return co;
        }
        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform t)
        {
            parent_ = t.parent_; localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
            children.AddRange(t.children);
            foreach (var c in children) c.parent_ = this;
            if (parent_ != null) parent_.children[parent_.children.IndexOf(t)] = this;
        }

        public Transform parent { get => parent_; set => SetParent(value, true); }
        public Transform root => parent_ == null ? this : parent_.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, this)) return;
            var pos = position; var rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parent_?.children.Remove(this);
            parent_ = p;
            p?.children.Add(this);
            // Only position and rotation are kept, and localScale is left as it was. Unity also
            // adjusts the scale so the world scale stays the same.
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (wasActive != gameObject.activeInHierarchy && !gameObject.destroyed)
            {
                gameObject.activeSelfField = !gameObject.activeSelfField;
                gameObject.SetActive(!gameObject.activeSelfField);
            }
        }

        public Vector3 position
        {
            get => parent_ == null ? localPosition : parent_.TransformPoint(localPosition);
            set => localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent_ == null ? localRotation : parent_.rotation * localRotation;
            set => localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parent_ == null ? local : parent_.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent_ != null) p = parent_.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 v, Space space = Space.Self) => position += space == Space.Self ? rotation * v : v;
        public void LookAt(Vector3 target)
        {
            var d = target - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }
        public void LookAt(Transform target) => LookAt(target.position);

        public Transform FindChild(string name) => Find(name);
        /// <summary>
        /// Only direct children are matched, by name. Unity's Transform.Find also takes a path such
        /// as "a/b" down through descendants.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public new T GetComponentInChildren<T>()
        {
            if (!gameObject.activeInHierarchy && !gameObject.isPrefab) return default;
            foreach (var c in gameObject.components) if (c is T t) return t;
            foreach (var ch in children) { var r = ch.GetComponentInChildren<T>(); if (r != null) return r; }
            return default;
        }
        public new T GetComponentInParent<T>()
        {
            // Inactive objects are searched too. Unity's GetComponentInParent without arguments
            // finds components only on active objects.
            for (var t = this; t != null; t = t.parent_)
                foreach (var c in t.gameObject.components) if (c is T r) return r;
            return default;
        }
        public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return;
            foreach (var c in gameObject.components) if (c is T t) list.Add(t);
            foreach (var ch in children.ToList()) ch.Collect(list, includeInactive);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This is localPosition itself. In Unity anchoredPosition3D is measured from the anchors,
        /// so the two generally differ.
        /// </summary>
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    [Serializable]
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public float sqrMagnitude => x * x + y * y;
        public Vector2 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
    }

    [Serializable]
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public float sqrMagnitude => x * x + y * y + z * z;
        public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public static Vector3 Reflect(Vector3 d, Vector3 n) => d - 2f * Dot(d, n) * n;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    [Serializable]
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis = axis.normalized;
            double h = angle * Math.PI / 360.0, s = Math.Sin(h);
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(h));
        }
        /// <summary>Unity's order: z first, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        public Vector3 eulerAngles
        {
            get
            {
                float m02 = 2 * (x * z + w * y), m12 = 2 * (y * z - w * x), m22 = 1 - 2 * (x * x + y * y);
                float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - w * y);
                double ex, ey, ez;
                if (Math.Abs(m12) < 0.99999f) { ex = Math.Asin(-m12); ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
                else { ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2; ey = Math.Atan2(-m20, m00); ez = 0; }
                // Angles are rounded to three decimals, and values just under 360 become 0. Unity
                // returns them unrounded.
                return new Vector3(Norm(ex), Norm(ey), Norm(ez));
            }
        }
        static float Norm(double rad)
        {
            var d = (float)(rad * 180.0 / Math.PI);
            d %= 360f; if (d < 0) d += 360f;
            if (d > 359.9995f) d = 0;
            return (float)Math.Round(d, 3);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var f = forward.normalized;
            var r = Vector3.Cross(up, f);
            if (r.sqrMagnitude < 1e-8f) r = Vector3.Cross(Vector3.forward, f);
            r = r.normalized;
            var u = Vector3.Cross(f, r);
            float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0) { float s = (float)Math.Sqrt(trace + 1) * 2; q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
            else if (m00 > m11 && m00 > m22) { float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2; q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
            else if (m11 > m22) { float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2; q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
            else { float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2; q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s); }
            return q.Normalized();
        }

        internal Quaternion Normalized()
        {
            float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
            return m < 1e-8f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            float sign = dot < 0 ? -1 : 1;
            return new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t).Normalized();
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        /// <summary>
        /// Components print in the default number format. Unity prints each with three decimals, as
        /// RGBA(1.000, 1.000, 1.000, 1.000).
        /// </summary>
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) => origin + direction * d;
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
    }

    public static class Random
    {
        static System.Random rng = new System.Random(0);
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned, though Unity's float Range
        /// can return it. There is no int overload here.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        static float scale = 1;
        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; scale = 1; }
        internal static void Advance(float step)
        {
            unscaledDeltaTime = step; unscaledTime += step;
            deltaTime = step * scale; time += deltaTime;
        }
    }

    public enum KeyCode { None, Escape, Space, Return, C }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        static Touch[] current = new Touch[0];
        /// <summary>Host: the touches that this frame reports.</summary>
        public static void SetTouches(params Touch[] value) { current = value ?? new Touch[0]; }
        /// <summary>Host: a key pressed this frame (and released at its end).</summary>
        public static void PressKey(string name) { down.Add(name.ToLowerInvariant()); up.Add(name.ToLowerInvariant()); }
        internal static void Reset() { down.Clear(); up.Clear(); current = new Touch[0]; }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static bool GetKeyDown(string name) => down.Contains(name.ToLowerInvariant());
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
        public static bool GetKeyUp(string name) => up.Contains(name.ToLowerInvariant());
    }

    public static class Debug
    {
        public static bool isDebugBuild = true;
        public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.Log("Warning: " + message);
        public static void LogError(object message) => Engine.Log("Error: " + message);
    }

    public enum SystemLanguage { English, Japanese, French, Spanish, German, Italian, Korean, Portuguese, Russian, Unknown }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mirrorgame");
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static bool isPlaying => true;
        public static int targetFrameRate;
        public static void Quit() { Engine.QuitRequested = true; }
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        /// <summary>
        /// This loads exactly as LoadLevel does, at the start of the next Step, and returns
        /// nothing. Unity returns an AsyncOperation for following the load.
        /// </summary>
        public static void LoadLevelAsync(string name) { Engine.pendingScene = name; }
        public static void LoadLevelAdditive(string name) { Engine.LoadScene(name, true); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen;
        public static int sleepTimeout;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class QualitySettings
    {
        public static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }

    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json also writes public properties and skips private [SerializeField]
        /// fields. Unity's JsonUtility handles serialized fields only, private [SerializeField]
        /// ones included.
        /// </summary>
        public static string ToJson(object value) => System.Text.Json.JsonSerializer.Serialize(value, value.GetType(), options);
        public static T FromJson<T>(string json)
        {
            try { return System.Text.Json.JsonSerializer.Deserialize<T>(json, options); }
            catch (System.Text.Json.JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                var go = Engine.Objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
                return go?.GetComponent<Camera>();
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = Screen.height / 2f, w = Screen.width / 2f;
            if (orthographic) return new Vector3(w + local.x / orthographicSize * h, h + local.y / orthographicSize * h, local.z);
            float f = h / (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(w + local.x / local.z * f, h + local.y / local.z * f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            float h = Screen.height / 2f, w = Screen.width / 2f;
            if (orthographic)
            {
                var o = new Vector3((s.x - w) / h * orthographicSize, (s.y - h) / h * orthographicSize, 0);
                return new Ray(transform.position + transform.rotation * o, transform.forward);
            }
            float f = h / (float)Math.Tan(fieldOfView * Math.PI / 360);
            // The ray starts at the camera's position. Unity starts it on the near clipping plane.
            return new Ray(transform.position, transform.rotation * new Vector3(s.x - w, s.y - h, f));
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center = Vector3.zero;
        internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal) { distance = 0; normal = Vector3.zero; return false; }
        internal virtual bool Contains(Vector3 p) => false;
        internal virtual Vector3 HalfExtents => Vector3.zero;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfExtents => Vector3.Scale(size, transform.lossyScale) / 2;

        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0; normal = Vector3.zero;
            var inv = Quaternion.Inverse(transform.rotation);
            var c = transform.TransformPoint(center);
            var o = inv * (ray.origin - c);
            var d = inv * ray.direction;
            var h = HalfExtents;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = 0;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f) { if (Math.Abs(os[i]) > hs[i]) return false; continue; }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmax < 0 || tmin < 0) return false;
            distance = tmin;
            var n = Vector3.zero;
            float sign = ds[axis] > 0 ? -1 : 1;
            if (axis == 0) n.x = sign; else if (axis == 1) n.y = sign; else n.z = sign;
            normal = transform.rotation * n;
            return true;
        }

        internal override bool Contains(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.TransformPoint(center));
            var h = HalfExtents;
            return Math.Abs(l.x) <= h.x && Math.Abs(l.y) <= h.y && Math.Abs(l.z) <= h.z;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Max(Math.Abs(transform.lossyScale.y), Math.Abs(transform.lossyScale.z)));
        internal override Vector3 HalfExtents => Vector3.one * WorldRadius;

        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0; normal = Vector3.zero;
            var c = transform.TransformPoint(center);
            var oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - WorldRadius * WorldRadius;
            float disc = b * b - q;
            if (disc < 0) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0) return false;
            distance = t;
            normal = (ray.GetPoint(t) - c).normalized;
            return true;
        }
        internal override bool Contains(Vector3 p) => (p - transform.TransformPoint(center)).magnitude <= WorldRadius;
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders()
        {
            foreach (var go in Engine.Objects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.OfType<Collider>().ToList()) if (c.Live) yield return c;
        }

        /// <summary>All non-trigger colliders along the ray, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
        {
            // Triggers never count and there is no layer mask. Unity's queries hit triggers by
            // default, and its RaycastAll returns hits in no set order.
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders())
                if (!c.isTrigger && c.Intersect(ray, out var d, out var n) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, normal = n, point = ray.GetPoint(d) });
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            var all = RaycastAll(ray, maxDistance);
            hit = all.FirstOrDefault();
            return all.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity) =>
            Raycast(new Ray(origin, direction), out hit, maxDistance);

        /// <summary>Sends OnTriggerEnter/OnTriggerExit when a collider's centre enters or leaves a trigger.</summary>
        internal static void UpdateTriggers()
        {
            var all = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var trigger in all.Where(c => c.isTrigger))
                foreach (var other in all)
                    if (other != trigger && !other.isTrigger && trigger.Contains(other.transform.TransformPoint(other.center)))
                        now.Add((trigger, other));
            foreach (var pair in now.Where(p => !Engine.triggerPairs.Contains(p)).ToList())
            {
                pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
                pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1);
            }
            foreach (var pair in Engine.triggerPairs.Where(p => !now.Contains(p)).ToList())
            {
                if (pair.Item1) pair.Item1.gameObject.SendMessage("OnTriggerExit", pair.Item2);
                if (pair.Item2) pair.Item2.gameObject.SendMessage("OnTriggerExit", pair.Item1);
            }
            Engine.triggerPairs.Clear();
            Engine.triggerPairs.UnionWith(now);
        }
    }

    /// <summary>
    /// material is a plain field, so a clone made by Instantiate shares the same Material with its
    /// original. In Unity, reading renderer.material gives that renderer its own copy.
    /// </summary>
    public class Renderer : Component { public bool enabled = true; public Material material = new Material(); }
    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
        public Vector2 GetTextureOffset(string property) => offsets.TryGetValue(property, out var v) ? v : Vector2.zero;
    }

    public class Light : Behaviour { public float intensity = 1; }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool enableEmission = true;
        public bool isPlaying => playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        /// <summary>Without particles to simulate, a system is alive while it plays.</summary>
        public bool IsAlive() => playing;
    }

    public class AudioClip : Object { }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1, pitch = 1;
        public AudioRolloffMode rolloffMode;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot;
        /// <summary>
        /// isPlaying stays true until Stop, because no clip ever ends, and playOnAwake starts
        /// nothing. In Unity a clip that does not loop stops at its end, and playOnAwake plays the
        /// clip when the source becomes active.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
    }

    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public class Sprite : Object { }
    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class AndroidJavaObject
    {
        /// <summary>Every call made, for a host to see; there is no device to answer them.</summary>
        public static readonly List<string> Calls = new List<string>();
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Calls.Add("new " + className); }
        public T GetStatic<T>(string field)
        {
            Calls.Add(className + "." + field);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(field) : default;
        }
        public T Call<T>(string method, params object[] args)
        {
            Calls.Add(className + "." + method + "(" + string.Join(", ", args) + ")");
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(method) : default;
        }
        public void Call(string method, params object[] args) { Calls.Add(className + "." + method + "(" + string.Join(", ", args) + ")"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class SelectionBase : Attribute { }
}
