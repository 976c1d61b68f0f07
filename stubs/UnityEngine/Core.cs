// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Unity's "destroyed equals null", Destroy at the end
// of the frame, Instantiate cloning a hierarchy and the script messages sent by name.
// The frame loop that sends the messages is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// World keeps the scene list, the destroy queue and the pending Invoke calls. Every change
    /// that can alter which objects are live (SetActive, SetParent, AddComponent, Instantiate)
    /// first takes a snapshot of the live hierarchy, then sends Awake, OnEnable and OnDisable for
    /// what changed. Script messages are found by reflection on the component's type and its bases
    /// up to MonoBehaviour, cached per type and name, and called with the matching number of
    /// arguments or with none.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    public class Object
    {
        private string m_name = "";
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        internal static bool alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static implicit operator bool(Object o) { return alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool la = alive(a), lb = alive(b);
            if (!la || !lb) return la == lb;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !alive(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        // Destroy acts at the end of the frame; Destroy(null) does nothing.
        public static void Destroy(Object obj)
        {
            if (alive(obj)) World.destroy_queue.Add(obj);
        }

        public static Object Instantiate(Object original) { return World.instantiate(original, null, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return World.instantiate(original, position, rotation, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return World.instantiate(original, position, rotation, parent); }
        public static Object Instantiate(Object original, Transform parent) { return World.instantiate(original, null, null, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        // Components on active objects of the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return World.active_objects().SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active_self = true;
        internal bool in_scene;
        private string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            Transform t = rect ? new RectTransform() : new Transform();
            t.m_game_object = this;
            this.components.Add(t);
            World.add_to_scene(this);
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool CompareTag(string tag) { return m_tag == tag; }
        public bool activeSelf { get { return active_self; } }
        public bool activeInHierarchy
        {
            get { return active_self && (transform.parent_t == null || transform.parent_t.gameObject.activeInHierarchy); }
        }
        internal bool live { get { return in_scene && !destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (active_self == value) return;
            var before = World.snapshot_active(this);
            active_self = value;
            World.after_activity_change(this, before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_game_object = this;
            components.Add(c);
            if (live) World.wake(c);
            return c;
        }

        public T GetComponent<T>() { return components.Where(alive).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.Where(alive).FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.Where(alive).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// Unity's SendMessage by default reports an error when no component has the method, and
        /// sends nothing to an inactive object. This stub does neither: it calls every living
        /// MonoBehaviour that has the method, active or not, and ignores the rest silently.
        /// </summary>
        public void SendMessage(string methodName) { World.send(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { World.send(this, methodName, value, true); }

        // Active objects of the scene only.
        public static GameObject Find(string name)
        {
            // Unity's Find also takes a path such as "Parent/Child"; here the whole string must
            // equal an object's name, so a path matches nothing.
            return World.active_objects().FirstOrDefault(g => g.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject m_game_object;

        public GameObject gameObject { get { return m_game_object; } }
        public Transform transform { get { return m_game_object.transform; } }
        public override string name { get { return m_game_object.name; } set { m_game_object.name = value; } }
        public string tag { get { return m_game_object.tag; } set { m_game_object.tag = value; } }
        public bool CompareTag(string tag) { return m_game_object.CompareTag(tag); }
        public T GetComponent<T>() { return m_game_object.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_game_object.GetComponent(type); }
        public T[] GetComponents<T>() { return m_game_object.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_game_object.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName) { m_game_object.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_game_object.SendMessage(methodName, value); }

        // Engine hooks for the stand-in's own components (physics, animation, effects).
        protected internal virtual void engine_fixed_step() { }
        protected internal virtual void engine_frame() { }
        protected internal virtual void engine_deactivated() { }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (alive(this) && gameObject.live && awoken) World.message(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && alive(this) && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        // Called after that many seconds of scaled time; not once the script is destroyed.
        public void Invoke(string methodName, float time)
        {
            World.invokes.Add(new World.pending_invoke { target = this, method = methodName, due = Time.time + time });
        }
        public void CancelInvoke() { World.invokes.RemoveAll(i => i.target == this); }
    }

    public class Transform : Component
    {
        internal Vector3 local_position;
        internal Quaternion local_rotation = Quaternion.identity;
        internal Vector3 local_scale = new Vector3(1f, 1f, 1f);
        internal Transform parent_t;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return local_position; } set { local_position = value; } }
        // World position = parent's position + localPosition.
        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale are not applied. A child at
            // localPosition (1, 0, 0) under a parent at (5, 0, 0) rotated 90° about z is at (6, 0,
            // 0) here, where Unity would put it at (5, 1, 0).
            get { return parent_t == null ? local_position : parent_t.position + local_position; }
            set { local_position = parent_t == null ? value : value - parent_t.position; }
        }
        public Vector3 localScale { get { return local_scale; } set { local_scale = value; } }
        public Quaternion localRotation { get { return local_rotation; } set { local_rotation = value; } }
        public Quaternion rotation
        {
            get { return parent_t == null ? local_rotation : parent_t.rotation * local_rotation; }
            set { local_rotation = parent_t == null ? value : inverse(parent_t.rotation) * value; }
        }
        private static Quaternion inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }
        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }

        // Setting the parent keeps the world position.
        public Transform parent { get { return parent_t; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parent_t) return;
            Vector3 world = position;
            Quaternion world_rot = rotation;
            var before = World.snapshot_active(gameObject);
            if (parent_t != null) parent_t.children.Remove(this);
            parent_t = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = world; rotation = world_rot; }
            World.after_activity_change(gameObject, before);
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) local_rotation = local_rotation * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }

    // A UI transform: its anchored position is its local position in the canvas plane.
    public class RectTransform : Transform
    {
        /// <summary>
        /// Unity measures the anchored position from the anchors and pivot; this stub has neither
        /// and returns the local x and y unchanged.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(local_position.x, local_position.y); }
            set { local_position = new Vector3(value.x, value.y, local_position.z); }
        }
    }

    // The scene, the assets and the message dispatch that the frame loop (Host.cs) drives.
    internal static class World
    {
        internal class pending_invoke { public MonoBehaviour target; public string method; public float due; }

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> destroy_queue = new List<Object>();
        internal static List<pending_invoke> invokes = new List<pending_invoke>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> method_cache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static void add_to_scene(GameObject g) { g.in_scene = true; scene.Add(g); }

        internal static IEnumerable<GameObject> active_objects() { return scene.Where(g => g.live).ToList(); }

        internal static IEnumerable<GameObject> hierarchy(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var g in hierarchy(child.gameObject)) yield return g;
        }

        internal static HashSet<GameObject> snapshot_active(GameObject root)
        {
            return new HashSet<GameObject>(hierarchy(root).Where(g => g.live));
        }

        // Awake for objects first made active, then OnEnable/OnDisable for what changed.
        internal static void after_activity_change(GameObject root, HashSet<GameObject> before)
        {
            foreach (var g in hierarchy(root).ToList())
            {
                bool now = g.live;
                if (now && !before.Contains(g))
                    foreach (var c in g.components.ToList()) wake(c);
                else if (!now && before.Contains(g))
                    foreach (var b in g.components.OfType<Behaviour>().ToList())
                        if (b.m_enabled && b.awoken && Object.alive(b)) { message(b, "OnDisable"); b.engine_deactivated(); }
            }
        }

        internal static void wake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || !Object.alive(b) || !b.gameObject.live) return;
            if (!b.awoken) { b.awoken = true; message(b, "Awake"); }
            if (b.m_enabled && Object.alive(b) && b.gameObject.live) message(b, "OnEnable");
        }

        private static MethodInfo[] methods(Type type, string name)
        {
            MethodInfo[] found;
            if (method_cache.TryGetValue((type, name), out found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 2));
            found = list.ToArray();
            method_cache[(type, name)] = found;
            return found;
        }

        internal static bool has_message(Component c, string name) { return methods(c.GetType(), name).Length > 0; }

        // Calls a message by name; the script's exceptions are logged, as Unity does, and kept for the host.
        internal static void message(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            var m = methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == args.Length)
                 ?? methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { EngineHost.report_error(e.InnerException ?? e); }
        }

        internal static void send(GameObject g, string name, object value, bool with_value)
        {
            foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                if (Object.alive(c)) { if (with_value) message(c, name, value); else message(c, name); }
        }

        // End of frame: destroying a GameObject destroys its children.
        internal static void flush_destroys()
        {
            while (destroy_queue.Count > 0)
            {
                var list = destroy_queue.ToList();
                destroy_queue.Clear();
                foreach (var o in list) destroy_now(o);
            }
        }

        internal static void destroy_now(Object o)
        {
            if (!Object.alive(o)) return;
            var g = o as GameObject;
            if (g != null)
            {
                var all = hierarchy(g).ToList();
                foreach (var x in all)
                    foreach (var b in x.components.OfType<Behaviour>().ToList())
                        if (Object.alive(b) && x.live && b.m_enabled && b.awoken) message(b, "OnDisable");
                foreach (var x in all)
                    foreach (var b in x.components.OfType<Behaviour>().ToList())
                        if (b.awoken) message(b, "OnDestroy");
                if (g.transform.parent_t != null) g.transform.parent_t.children.Remove(g.transform);
                foreach (var x in all)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) c.destroyed = true;
                    scene.Remove(x);
                }
                return;
            }
            var comp = (Component)o;
            var beh = comp as Behaviour;
            if (beh != null && beh.awoken)
            {
                if (beh.m_enabled && comp.gameObject.live) message(beh, "OnDisable");
                message(beh, "OnDestroy");
            }
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
        }

        internal static Object instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (!Object.alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var source_root = original is Component ? ((Component)original).gameObject : original as GameObject;
            // Unity's Instantiate copies any object, such as a material or another asset; for an
            // Object that is neither a GameObject nor a component, this stub returns the original
            // itself.
            if (source_root == null) return original;
            var map = new Dictionary<Object, Object>();
            var clone_root = clone_hierarchy(source_root, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform))
                    copy_fields((Component)pair.Key, (Component)pair.Value, map);
            clone_root.name = source_root.name + "(Clone)";
            var t = clone_root.transform;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            foreach (var g in hierarchy(clone_root).ToList()) add_to_scene(g);
            if (clone_root.live)
                foreach (var g in hierarchy(clone_root).ToList())
                    if (g.live) foreach (var c in g.components.ToList()) wake(c);
            return map[original];
        }

        private static GameObject clone_hierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var g = (GameObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            g.components = new List<Component>();
            g.name = source.name;
            g.tag = source.tag;
            g.active_self = source.active_self;
            g.hideFlags = source.hideFlags;
            map[source] = g;
            var st = source.transform;
            var t = (Transform)Activator.CreateInstance(st.GetType(), true);
            t.m_game_object = g;
            t.local_position = st.local_position;
            t.local_rotation = st.local_rotation;
            t.local_scale = st.local_scale;
            g.components.Add(t);
            map[st] = t;
            foreach (var c in source.components.Skip(1))
            {
                if (!Object.alive(c)) continue;
                var copy = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(c.GetType());
                copy.m_game_object = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in st.children)
            {
                var cg = clone_hierarchy(child.gameObject, map);
                cg.transform.parent_t = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        private static void copy_fields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour) ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
            // Unity copies only serialized fields and gives the rest their initial values. This
            // stub copies every instance field, public or private, declared in the script's own
            // classes, so a clone also starts with the original's private run-time state.
            for (var type = from.GetType(); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, remap(f.GetValue(from), map));
        }

        private static object remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            var o = value as Object;
            if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            // A clone's events start without the listeners added at run time, as in Unity.
            if (value is UnityEngine.Events.UnityEvent) return new UnityEngine.Events.UnityEvent();
            var type = value.GetType();
            if (value is Array)
            {
                var array = (Array)((Array)value).Clone();
                if (!type.GetElementType().IsValueType)
                {
                    var idx = new int[array.Rank];
                    for (int n = 0; n < array.Length; n++)
                    {
                        int rest = n;
                        for (int d = array.Rank - 1; d >= 0; d--) { idx[d] = rest % array.GetLength(d); rest /= array.GetLength(d); }
                        array.SetValue(remap(array.GetValue(idx), map), idx);
                    }
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(remap(item, map));
                return list;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dic = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)value) dic[e.Key] = remap(e.Value, map);
                return dic;
            }
            return value;
        }
    }
}
