// Stand-in for the Unity engine, which can't be had here and is not rebuilt: the engine's own part, which
// calls the scripts' messages by name, plays frames, destroys, copies and loads scenes. Not a Unity API:
// the host (the example or a test) builds the scenes in code and plays the frames through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The scenes in build order, each with the code that builds it.</summary>
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static int activeScene = -1, pendingScene = -1;
        static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs the code that builds objects, then wakes them, so that their fields are set before Awake.</summary>
        static void Build(Action build)
        {
            building = true;
            try { build(); } finally { building = false; }
            foreach (var g in roots.ToList()) Wake(g, false);
        }

        /// <summary>Takes a built object out of the scene: it gets no messages and is not found until instantiated.</summary>
        public static void Prefab(GameObject go) => roots.Remove(go);

        public static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(Tree);

        /// <summary>Plays one frame of the given step: Start once, then Update, then the end of frame's destroys and scene load.</summary>
        public static void Frame(float step)
        {
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            var behaviours = Objects().SelectMany(g => g.components).OfType<Behaviour>().ToList();
            foreach (var b in behaviours.Where(Running).Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours.Where(Running)) Send(b, "Update");
            foreach (var o in doomed.ToList()) Remove(o);
            doomed.Clear();
            Array.Clear(Input.buttonsDown);
            if (pendingScene >= 0) Open(scenes[pendingScene].name);
        }

        /// <summary>Loads a scene at once: the objects of the one loaded leave, and it is built.</summary>
        public static void Open(string name)
        {
            foreach (var g in roots.ToList()) Remove(g);
            doomed.Clear();
            activeScene = scenes.FindIndex(s => s.name == name);
            pendingScene = -1;
            Build(scenes[activeScene].build);
        }

        static bool Running(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        /// <summary>Awake (once) and OnEnable for the components of an object that is active in the scene;
        /// with enable false, only for components that are not awake yet.</summary>
        internal static void Wake(GameObject go, bool enable)
        {
            Transform root = go.transform;
            while (!(root.parent is null)) root = root.parent;
            if (building || !roots.Contains(root.gameObject)) return;
            foreach (var c in Tree(go).Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
            {
                if (!enable && c.awoken) continue;
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                Send(c, "OnEnable");
            }
        }

        /// <summary>Calls a message by name, private methods included, with the argument when it takes one.</summary>
        internal static void Send(Component c, string name, object arg)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m)) methods[key] = m = Find(c.GetType(), name);
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        internal static void Send(Component c, string name) => Send(c, name, null);

        static MethodInfo Find(Type t, string name) => t is null ? null :
            t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ?? Find(t.BaseType, name);

        static void Remove(Object o)
        {
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = (GameObject)o;
            if (go.transform.parent is null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
            foreach (var g in Tree(go).ToList())
            {
                g.destroyed = true;
                g.components.ForEach(x => x.destroyed = true);
            }
        }

        /// <summary>Copies an object with its children and components: new component instances with their public
        /// and [SerializeField] fields copied, references to parts of the original pointing at their copies.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                foreach (var f in Fields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
            return copy;
        }

        static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent is null ? g.name + "(Clone)" : g.name) { tag = g.tag, layer = g.layer, active = g.active };
            if (g.transform is RectTransform) copy.Add(new RectTransform());
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (var c in g.components.Skip(1))
                map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            if (!(parent is null)) copy.transform.parent = parent;
            foreach (var t in g.transform.children) Clone(t.gameObject, copy.transform, map);
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type t) => t == typeof(Object) ? Enumerable.Empty<FieldInfo>() :
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))).Concat(Fields(t.BaseType));

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (!(value is Array a)) return value;
            var b = (Array)a.Clone();
            for (int i = 0; i < b.Length; i++) b.SetValue(Map(b.GetValue(i), map), i);
            return b;
        }
    }
}
