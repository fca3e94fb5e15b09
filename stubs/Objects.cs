// Stand-in for the Unity engine (UnityEngine): objects, components, the life cycle, coroutines, Invoke,
// Instantiate and Destroy. Not the engine's code: written from what src/, example/ and tests/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Object overloads == so that a destroyed object compares equal to null; this stub has
    /// no such operator, so a reference to a destroyed object stays non-null, and only lookups such
    /// as GameObject.Find stop returning it.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Gives just the name; Unity's ToString also appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, t => { t.position = position; t.rotation = rotation; });
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Time.time + t));

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        internal bool destroyed;

        public GameObject(string name = "GameObject") : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
            {
                Engine.roots.Add(this);
                Engine.Refresh(this);
            }
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => live;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(r.type) == null)
                {
                    AddComponent(r.type);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (live && c is MonoBehaviour mb)
            {
                Engine.Wake(mb);
            }
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Walk(this).Where(g => g.live).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// A method that no component has is skipped silently here, while Unity's SendMessage by
        /// default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(mb, methodName, value);
            }
        }

        /// <summary>
        /// Matches the whole name only; Unity's GameObject.Find also takes a path with '/'
        /// separators through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal float wakeAt;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        internal bool enabledNow;
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            routines.Add(c);
            Engine.Step(this, c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null));
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    /// <summary>The engine's own bookkeeping: the scene, the life cycle and the end-of-frame work.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static int frame;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static IEnumerable<GameObject> Walk(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Walk(t.gameObject)));
        }

        internal static List<GameObject> Live() => roots.ToList().SelectMany(Walk).Where(g => g.live).ToList();

        /// <summary>
        /// Brings live in line with activeSelf and the parent, for the whole hierarchy first, then calls Awake and
        /// OnEnable, or OnDisable, on what changed.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            var changed = new List<GameObject>();
            Mark(go, changed);
            foreach (var g in changed)
            {
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.live)
                    {
                        Wake(mb);
                    }
                    else if (mb.enabledNow)
                    {
                        mb.enabledNow = false;
                        Call(mb, "OnDisable");
                        mb.routines.Clear();
                    }
                }
            }
        }

        static void Mark(GameObject go, List<GameObject> changed)
        {
            var parent = go.transform.parent;
            bool should = go.activeSelf && !go.destroyed && (parent == null || parent.gameObject.live);
            if (should != go.live)
            {
                go.live = should;
                changed.Add(go);
                foreach (var child in go.transform.children.ToList())
                {
                    Mark(child.gameObject, changed);
                }
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.gameObject.live && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.gameObject.live && !mb.enabledNow)
            {
                mb.enabledNow = true;
                Call(mb, "OnEnable");
            }
        }

        /// <summary>The most derived method of that name, private or public, as the engine finds it.</summary>
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out var found))
            {
                for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Method(mb.GetType(), name, args.Length) ?? (args.Length > 0 ? Method(mb.GetType(), name, 0) : null);
            // Exceptions thrown by a message propagate out of the frame, whereas Unity logs an
            // exception thrown in Awake, Update or a similar message and carries on.
            m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Step(MonoBehaviour mb, Coroutine c)
        {
            c.frame = frame;
            if (!c.routine.MoveNext())
            {
                mb.routines.Remove(c);
                return;
            }
            // Every yield other than WaitForSeconds resumes on the next frame; Unity makes a
            // yielded Coroutine or nested IEnumerator wait until it finishes, and runs
            // WaitForEndOfFrame and WaitForFixedUpdate on their own schedule.
            c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        internal static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            frame++;
            var all = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in all.Where(m => !m.started && m.gameObject.live))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            // FixedUpdate runs once per frame with the frame's deltaTime, not at Unity's fixed
            // timestep, and LateUpdate is never called.
            foreach (var name in new[] { "FixedUpdate", "Update" })
            {
                foreach (var mb in all.Where(m => m.started && m.gameObject.live && m.gameObject.components.Contains(m)))
                {
                    Call(mb, name);
                }
            }
            foreach (var mb in all.Where(m => m.gameObject.live))
            {
                foreach (var c in mb.routines.Where(r => r.frame < frame && Time.time >= r.wakeAt).ToList())
                {
                    Step(mb, c);
                }
            }
            foreach (var due in invokes.Where(i => Time.time >= i.at).ToList())
            {
                invokes.Remove(due);
                Call(due.mb, due.method);
            }
            Input.EndFrame();
            foreach (var due in destroys.Where(d => Time.time >= d.at).ToList())
            {
                destroys.Remove(due);
                Remove(due.obj);
            }
        }

        /// <summary>
        /// Neither branch calls OnDestroy, and removing a single component calls no OnDisable,
        /// unlike Unity.
        /// </summary>
        static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                go.destroyed = true;
                Refresh(go);
                go.transform.Attach(null);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                (c as MonoBehaviour)?.routines.Clear();
            }
        }

        /// <summary>
        /// Clones the whole hierarchy with its components; each cloned field that referred into the original's
        /// hierarchy is pointed at the clone's own part, and arrays are copied.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(source, map);
            foreach (var clone in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (var t = clone.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every field is copied, private ones included, and lists of non-Object
                        // values are shared with the original; Unity's Instantiate copies only
                        // serialized fields, leaves the rest at their initial values and gives the
                        // clone its own lists.
                        f.SetValue(clone, Map(f.GetValue(clone), map));
                    }
                }
            }
            root.name = source.name + "(Clone)";
            root.transform.Attach(parent);
            place?.Invoke(root.transform);
            Refresh(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.Copy();
                clone.gameObject = go;
                if (clone is MonoBehaviour mb)
                {
                    mb.awoken = mb.started = mb.enabledNow = false;
                    mb.routines = new List<Coroutine>();
                }
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children)
            {
                var t = CloneTree(child.gameObject, map).transform;
                t.parentTransform = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var clone) ? clone : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Map(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Map(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
