// Stand-in for UnityEngine.Object: names, destroyed-equals-null, Destroy, Find and Instantiate (hierarchy clone with remapped references).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }

        public override int GetHashCode() { return id; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object exists) { return exists != null; }

        /// <summary>
        /// Destruction happens at once here, with OnDisable and OnDestroy called during this call,
        /// unlike Unity, which delays destroying until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject)
            {
                Host.DestroyObject((GameObject)obj);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component)
            {
                Host.DestroyComponent((Component)obj);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DestroyImmediate(Object obj) { Destroy(obj); }

        /// <summary>
        /// The root of a child's hierarchy is marked here, unlike Unity, which logs a warning and
        /// ignores DontDestroyOnLoad on an object that is not a root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.dontDestroy = true;
            }
        }

        // Active objects only, in creation order.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.Objects())
            {
                if (go.activeInHierarchy)
                {
                    T found = go as T ?? go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, Vector3.zero, Quaternion.identity); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, true, position, rotation);
        }

        static Object Clone(Object original, bool posed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++nextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            Host.deferDepth++;
            try
            {
                GameObject root = CloneTree(src, null, map, sources);
                root.name = src.name + "(Clone)";
                foreach (Component c in sources)
                {
                    CopyFields(c, (Component)map[c], map);
                }
                root.transform.position = posed ? position : src.transform.position;
                root.transform.rotation = posed ? rotation : src.transform.rotation;
                return original is GameObject ? root : map[original];
            }
            finally
            {
                Host.EndDefer();
            }
        }

        static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject dst = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            dst.activeSelfRaw = src.activeSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.CopyLocal(src.transform);
            if (parent != null)
            {
                dst.transform.Attach(parent.transform);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = n;
                sources.Add(c);
                dst.Attach(n);
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                CloneTree(child.gameObject, dst, map, sources);
            }
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour)
            {
                ((Behaviour)dst).enabledRaw = ((Behaviour)src).enabledRaw;
            }
            // Every instance field below the base script classes is copied, private and
            // non-serialized ones included, unlike Unity's Instantiate, which copies only
            // serialized fields and leaves the others at their initial values.
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null)
            {
                Object clone;
                return map.TryGetValue(o, out clone) ? clone : o;
            }
            if (value is Events.UnityEventBase)
            {
                // Runtime listeners are not copied to a clone.
                return Activator.CreateInstance(value.GetType());
            }
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(Remap(copy.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in (IList)value)
                {
                    list.Add(Remap(e, map));
                }
                return list;
            }
            return value;
        }
    }
}
