// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour (coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.tr; } }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledRaw = true;

        public bool enabled
        {
            get { return enabledRaw; }
            set
            {
                if (enabledRaw == value)
                {
                    return;
                }
                enabledRaw = value;
                if (value)
                {
                    Host.Wake(this);
                }
                else if (enableCalled)
                {
                    enableCalled = false;
                    Host.Send(this, "OnDisable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = this, routine = routine, methodName = methodName };
            Host.coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, new object[m.GetParameters().Length]), methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Host.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.routine == routine && c.Stop()); }

        public void StopCoroutine(Coroutine routine) { Host.coroutines.RemoveAll(c => c == routine && c.Stop()); }

        public void StopCoroutine(string methodName) { Host.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.methodName == methodName && c.Stop()); }

        public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.Stop()); }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.timeExact + time, frame = Time.frameCount });
        }

        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;

        internal bool Stop()
        {
            done = true;
            return true;
        }

        // Whether the coroutine may go on in this phase of the frame (0 fixed step, 1 after Update).
        internal bool Ready(int phase)
        {
            if (done || owner.destroyed)
            {
                return false;
            }
            if (wait is WaitForFixedUpdate)
            {
                return phase == 0 && frame < Time.frameCount;
            }
            if (phase != 1 || frame >= Time.frameCount)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.timeExact >= until - 1e-6;
            }
            return !(wait is Coroutine) || ((Coroutine)wait).done;
        }

        internal void Step()
        {
            while (true)
            {
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Host.LogException(e);
                    more = false;
                }
                if (!more || done)
                {
                    done = true;
                    Host.coroutines.Remove(this);
                    foreach (Coroutine parent in Host.coroutines.ToArray())
                    {
                        if (parent.wait == this && !parent.done && !parent.owner.destroyed)
                        {
                            parent.Step();
                        }
                    }
                    return;
                }
                wait = routine.Current;
                frame = Time.frameCount;
                if (wait is WaitForFixedUpdate && Host.phase == Host.FixedPhase)
                {
                    frame--;
                }
                else if (wait is WaitForSeconds)
                {
                    until = Time.timeExact + ((WaitForSeconds)wait).seconds;
                }
                else if (wait is IEnumerator)
                {
                    wait = owner.StartCoroutine((IEnumerator)wait);
                    if (wait == null)
                    {
                        continue;
                    }
                }
                return;
            }
        }
    }
}
