// Stand-in for the Unity engine: UnityEngine.Object with Unity's null rule, Instantiate (a deep copy of a GameObject
// tree), Destroy, FindObjectOfType; the asset types src names; the attributes src puts on its classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Runtime hash codes are not guaranteed to be distinct, so two live objects can share an
        /// ID here, while Unity's instance IDs are unique among loaded objects.
        /// </summary>
        public int GetInstanceID() { return RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static implicit operator bool(Object o) { return Alive(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = Alive(a), bLive = Alive(b);
            if (!aLive || !bLive) return !aLive && !bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }

        public override int GetHashCode() { return GetInstanceID(); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, Tuple.Create(position, rotation)); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        /// <summary>Destroys at the end of the frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj, float t = 0f) { if (Alive(obj)) Engine.QueueDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) { if (Alive(obj)) Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Here a child object, or a component on one, keeps its whole root tree without being
            // reparented, while Unity accepts only root GameObjects or components on them and
            // warns otherwise.
            if (go != null) go.transform.root.gameObject.sceneData = SceneManager.dontDestroyScene;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        /// <summary>Active objects only, as in Unity.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    /// <summary>Unity's copy rules: which fields are serialized, and a deep copy of a tree with references remapped.</summary>
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Public or [SerializeField] instance fields of a serializable type, declared below the engine's base classes.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && IsSerializable(f.FieldType))
                            list.Add(f);
                return fieldCache[type] = list.ToArray();
            }
        }

        internal static bool IsSerializable(Type t)
        {
            // Any value type counts here, including a struct without [Serializable], while Unity
            // serializes a custom struct field only when that struct is marked [Serializable].
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && !t.IsGenericType && t != typeof(object);
        }

        internal static Object Clone(Object original, Tuple<Vector3, Quaternion> place)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceRoot == null)
            {
                Object copy = (Object)CopyPlain(original, new Dictionary<Object, Object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(sourceRoot, map);
            root.name = sourceRoot.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform))
                {
                    foreach (FieldInfo f in SerializedFields(c.GetType()))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(c), map, 0));
                    if (c is Behaviour b) ((Behaviour)pair.Value).enabledFlag = b.enabledFlag;
                }
            root.sceneData = SceneManager.TargetScene();
            if (place != null)
            {
                root.transform.position = place.Item1;
                root.transform.rotation = place.Item2;
            }
            if (root.Attached) Engine.Attach(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.IsPlaceholder, null);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeFlag = source.activeFlag;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AttachSilently((Component)Engine.Create(c.GetType()));
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParentSilently(copy.transform, false);
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsValueType || value is string) return value;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            return depth > 10 ? null : CopyPlain(value, map, depth + 1);
        }

        /// <summary>A new instance (its constructor run when it has a parameterless one) with the serialized fields copied.</summary>
        static object CopyPlain(object value, Dictionary<Object, Object> map, int depth)
        {
            Type type = value.GetType();
            object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            foreach (FieldInfo f in SerializedFields(type)) f.SetValue(copy, CopyValue(f.GetValue(value), map, depth));
            return copy;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// A writable public field here, while Unity's length is a read-only property giving the
        /// clip's duration.
        /// </summary>
        public float length;
    }

    public class Texture : Object
    {
        /// <summary>
        /// Plain fields that nothing in this stub sets, while Unity's width and height are
        /// properties that report the texture's size.
        /// </summary>
        public int width, height;
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object { }

    /// <summary>
    /// No CreateInstance here, so instances come from new, which Unity warns against for
    /// ScriptableObject.
    /// </summary>
    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// The item name is dropped, so no menu entry appears, while in Unity it names the entry in
        /// the inspector's context menu.
        /// </summary>
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
