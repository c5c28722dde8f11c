// Stand-in for the Unity engine: GameObject (components, activation, tags, Find) and the placeholder rule for missing
// scene and prefab art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal SceneData sceneData;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, SceneManager.TargetScene()) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool placeholder, SceneData scene)
        {
            this.name = name;
            IsPlaceholder = placeholder;
            AttachSilently(new Transform());
            if (scene != null)
            {
                sceneData = scene;
                Engine.Attach(this);
            }
        }

        /// <summary>A placeholder stands for missing scene or prefab art (see the placeholder rule).</summary>
        public static GameObject CreatePlaceholder(string name) { return new GameObject(name, true, SceneManager.TargetScene()); }

        public bool IsPlaceholder { get; internal set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return activeFlag; } }
        internal bool Attached { get { return !destroyed && transform.root.gameObject.sceneData != null; } }
        public bool activeInHierarchy
        {
            get { return activeFlag && !destroyed && (transform.parent == null ? sceneData != null : transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            Engine.ActivationChanged(this, was);
        }

        internal Component AttachSilently(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is Transform t) transform = t;
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) { return AddComponent(type, true); }

        /// <summary>On a placeholder, the new component is filled; one that the game's code adds at run time (a mediator
        /// that the mediation binder adds) gets no references, as in Unity, only its empty lists and arrays.</summary>
        internal Component AddComponent(Type type, bool fillReferences)
        {
            Component c = AttachSilently((Component)Engine.Create(type));
            if (IsPlaceholder) Placeholders.Fill(c, fillReferences);
            if (Attached) Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>On a placeholder, a missing concrete component is added blank.</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            // Unity never adds a component in GetComponent; it returns null when no component
            // matches.
            return IsPlaceholder && Placeholders.Concrete(type) ? AddComponent(type) : null;
        }

        /// <summary>Looks only: never adds, not even on a placeholder.</summary>
        public bool TryGetComponent<T>(out T component)
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            Component found = Subtree(includeInactive).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
            // As with GetComponent, Unity returns null here and never adds a component to the
            // object.
            if (found == null && IsPlaceholder && Placeholders.Concrete(type)) found = AddComponent(type);
            return found;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Subtree(includeInactive).SelectMany(g => g.components).OfType<T>().ToArray(); }

        /// <summary>This object and its descendants, depth first; inactive branches only when asked.</summary>
        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && Attached) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Subtree(includeInactive)) yield return g;
        }

        /// <summary>An active object by name, or by path from a root ("a/b/c").</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Engine.Roots())
                    if (root.name == parts[0] && root.activeInHierarchy)
                    {
                        Transform t = root.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Engine.AllGameObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.AllGameObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    /// <summary>The placeholder rule of DESIGN.md.</summary>
    static class Placeholders
    {
        internal static bool Concrete(Type t) { return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface; }

        /// <summary>Fills each null public or [SerializeField] field of c: Unity objects with child placeholders named after
        /// the field (when asked), lists and arrays with empty ones.</summary>
        internal static void Fill(Component c, bool references)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
            {
                object value = f.GetValue(c);
                Type t = f.FieldType;
                if (value is Object o ? Object.Alive(o) : value != null) continue;
                if (!references && typeof(Object).IsAssignableFrom(t)) continue;
                if (t == typeof(GameObject)) f.SetValue(c, Child(c, f.Name).gameObject);
                else if (typeof(Component).IsAssignableFrom(t))
                {
                    Type concrete = t.IsAbstract ? ConcreteSubclass(t) : t;
                    if (concrete == null || concrete != typeof(Transform) && Carried(c.transform, concrete)) continue;
                    Transform child = Child(c, f.Name);
                    f.SetValue(c, concrete == typeof(Transform) ? child : child.gameObject.GetComponent(concrete));
                }
                else if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract) f.SetValue(c, Blank(t, f.Name));
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t == typeof(AnimationCurve) || t == typeof(Gradient)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static Object Blank(Type t, string name)
        {
            var o = (Object)Engine.Create(t);
            o.name = name;
            return o;
        }

        static Transform Child(Component c, string name)
        {
            var child = new GameObject(name, true, null);
            child.transform.SetParent(c.transform, false);
            return child.transform;
        }

        /// <summary>Stops a cycle of types: no child carries a type that an ancestor placeholder carries.</summary>
        static bool Carried(Transform t, Type type)
        {
            int depth = 0;
            for (; t != null; t = t.parent, depth++)
                if (depth > 12 || t.gameObject.components.Any(x => x.GetType() == type)) return true;
            return false;
        }

        static readonly Dictionary<Type, Type> subclassCache = new Dictionary<Type, Type>();

        /// <summary>For an abstract field type, the least derived concrete subclass (by name on a tie).</summary>
        static Type ConcreteSubclass(Type t)
        {
            lock (subclassCache)
            {
                if (subclassCache.TryGetValue(t, out Type found)) return found;
                Func<Type, int> depth = x => { int d = 0; for (; x != null; x = x.BaseType) d++; return d; };
                found = t.Assembly.GetTypes().Where(x => t.IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericTypeDefinition)
                    .OrderBy(depth).ThenBy(x => x.FullName, StringComparer.Ordinal).FirstOrDefault();
                return subclassCache[t] = found;
            }
        }
    }
}
