// Stand-in for UnityEngine.Transform and RectTransform: a real hierarchy with local pose and world values through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRaw;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;

        public Vector3 localPosition
        {
            get { return lp; }
            set { lp = value; }
        }

        public Quaternion localRotation
        {
            get { return lr; }
            set { lr = value; }
        }

        public Vector3 localScale
        {
            get { return ls; }
            set { ls = value; }
        }

        public Vector3 position
        {
            get { return parentRaw == null ? lp : parentRaw.TransformPoint(lp); }
            set { lp = parentRaw == null ? value : parentRaw.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentRaw == null ? lr : parentRaw.rotation * lr; }
            set { lr = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            // Multiplies the scales axis by axis and ignores rotation. Unity's lossyScale also
            // accounts for rotated parents, so the two can differ under a rotated, non-uniformly
            // scaled parent.
            get { return parentRaw == null ? ls : Vector3.Scale(parentRaw.lossyScale, ls); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return lr.eulerAngles; }
            set { lr = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Transform root { get { return parentRaw == null ? this : parentRaw.root; } }

        public Transform parent
        {
            get { return parentRaw; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentRaw)
            {
                return;
            }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != go.activeInHierarchy)
            {
                Host.ActivationChanged(go, !was);
            }
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        // Moves this transform under p (or to the root) without touching its local values.
        internal void Attach(Transform p)
        {
            if (parentRaw != null)
            {
                parentRaw.children.RemoveAll(t => ReferenceEquals(t, this));
            }
            parentRaw = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

        internal void CopyLocal(Transform t)
        {
            lp = t.lp;
            lr = t.lr;
            ls = t.ls;
        }

        // This transform replaces old in the hierarchy (used when an object gets a RectTransform).
        internal void TakePlaceOf(Transform old)
        {
            parentRaw = old.parentRaw;
            if (parentRaw != null)
            {
                parentRaw.children[parentRaw.children.IndexOf(old)] = this;
            }
            foreach (Transform c in old.children)
            {
                c.parentRaw = this;
                children.Add(c);
            }
            old.children.Clear();
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return parentRaw == null ? v : parentRaw.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(lr) * ((parentRaw == null ? p : parentRaw.InverseTransformPoint(p)) - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 translation) { position += TransformDirection(translation); }

        public void Translate(float x, float y, float z, Transform relativeTo)
        {
            Vector3 v = new Vector3(x, y, z);
            position += relativeTo != null ? relativeTo.TransformDirection(v) : v;
        }


        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// A root transform always reports 0 here. Unity gives its index among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() { return parentRaw == null ? 0 : parentRaw.children.IndexOf(this); }

        // Finds a direct child by name, or a path of names such as "a/b".
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.go.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        /// <summary>
        /// Enumerates a copy of the child list, so reparenting children inside a loop does not
        /// change which ones are visited. Unity walks the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Equals the local x and y here. Unity measures anchoredPosition from the anchors and
            // pivot, so it matches localPosition only in some layouts.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
