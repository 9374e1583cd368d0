// Stand-in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable), tags and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool activeSelfRaw = true;
        internal bool dontDestroy;
        string objectTag = "Untagged";

        /// <summary>
        /// Any int is kept here, unlike Unity, which logs an error and keeps the old layer when the
        /// value is outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.objects.Add(this);
            tr = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(tr);
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return tr; } }

        public string tag
        {
            get { return objectTag; }
            // Any string is accepted in this stub, unlike Unity, which throws when the tag is not
            // defined in the project's tag list.
            set { objectTag = value; }
        }

        public bool activeSelf { get { return activeSelfRaw; } }

        public bool activeInHierarchy
        {
            get { return activeSelfRaw && (tr.parentRaw == null || tr.parentRaw.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfRaw = value;
            if (was != activeInHierarchy)
            {
                Host.ActivationChanged(this, !was);
            }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (!(c is Transform))
            {
                Host.Wake(c);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tr is RectTransform))
                {
                    RectTransform rt = new RectTransform();
                    rt.go = this;
                    rt.CopyLocal(tr);
                    rt.TakePlaceOf(tr);
                    components[components.IndexOf(tr)] = rt;
                    tr.destroyed = true;
                    tr = rt;
                }
                return tr;
            }
            foreach (Attribute a in type.GetCustomAttributes(true))
            {
                if (a.GetType().Name != "RequireComponent")
                {
                    continue;
                }
                foreach (FieldInfo f in a.GetType().GetFields())
                {
                    Type need = f.GetValue(a) as Type;
                    if (need != null && typeof(Component).IsAssignableFrom(need) && GetComponent(need) == null)
                    {
                        AddComponent(need);
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(found, false);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// The parameterless overload includes inactive children here, unlike Unity, where it
        /// searches active objects only.
        /// </summary>
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(true); }

        // Inactive children are always included (a choice of this stand-in).
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, true);
            return found.ToArray();
        }

        /// <summary>
        /// Inactive ancestors are searched too, unlike Unity's parameterless GetComponentInParent,
        /// which looks only at active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentRaw)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        void Collect<T>(List<T> found, bool children)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            if (children)
            {
                foreach (Transform t in tr.children)
                {
                    t.gameObject.Collect(found, true);
                }
            }
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (!c.destroyed && c is MonoBehaviour && Host.Send(c, methodName, value))
                    {
                        received = true;
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// The name is matched whole, so a path with slashes finds nothing here, unlike Unity,
        /// which follows a path such as A/B through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.Objects())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
