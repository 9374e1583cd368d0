// Stand-in for the Unity player loop: the world's objects, messages, the frame, scene loading; driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal int frame;
        }

        internal const int FixedPhase = 1;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static string activeScene = "";
        internal static int deferDepth;
        internal static int phase;
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        static readonly List<Component> pending = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<GameObject> dying = new HashSet<GameObject>();
        static string pendingScene;
        static bool inFrame;
        static bool loading;

        public static void Reset(string dataFolder)
        {
            foreach (GameObject go in Objects())
            {
                if (go.transform.parent == null)
                {
                    DestroyObject(go);
                }
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            scenes.Clear();
            pending.Clear();
            keysUp.Clear();
            keysNext.Clear();
            axes.Clear();
            activeScene = "";
            dying.Clear();
            pendingScene = null;
            inFrame = false;
            loading = false;
            deferDepth = 0;
            phase = 0;
            Time.Reset();
            Directory.CreateDirectory(dataFolder);
            Application.persistentDataPath = dataFolder;
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            inFrame = true;
            keysUp.Clear();
            keysUp.UnionWith(keysNext);
            keysNext.Clear();
            Time.Advance();
            Call("Start");
            // FixedUpdate runs once per frame here whenever timeScale is above zero, unlike Unity,
            // which runs it zero or more times per frame as fixed time steps fall due.
            if (Time.timeScale > 0f)
            {
                phase = FixedPhase;
                Call("FixedUpdate");
                phase = 0;
                Resume(0);
            }
            Call("Update");
            Resume(1);
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.frame < Time.frameCount && Time.timeExact >= i.due - 1e-6 && invokes.Contains(i))
                {
                    invokes.Remove(i);
                    if (!i.owner.destroyed)
                    {
                        Send(i.owner, i.method, null);
                    }
                }
            }
            Call("LateUpdate");
            keysUp.Clear();
            inFrame = false;
            RunPendingLoads();
        }

        /// <summary>
        /// Only OnApplicationQuit is sent here and the objects stay alive, unlike quitting a Unity
        /// player, which then disables and destroys every object, calling OnDisable and OnDestroy.
        /// </summary>
        public static void Quit()
        {
            foreach (GameObject go in Objects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour && c.awoken && !c.destroyed)
                    {
                        Send(c, "OnApplicationQuit", null);
                    }
                }
            }
            PlayerPrefs.Save();
        }

        public static void KeyUp(KeyCode key) { keysNext.Add(key); }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static List<GameObject> Objects() { return objects.FindAll(o => !o.destroyed); }

        internal static void LoadScene(string name)
        {
            if (scenes.FindIndex(s => s.Key == name) < 0)
            {
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded: no builder was registered with Host.RegisterScene.");
            }
            pendingScene = name;
            // A load asked for outside a frame runs at once, and one asked for inside a frame runs
            // after that frame's LateUpdate, unlike Unity, which loads the scene in the next
            // frame.
            if (!inFrame && !loading)
            {
                RunPendingLoads();
            }
        }

        static void RunPendingLoads()
        {
            loading = true;
            try
            {
                while (pendingScene != null)
                {
                    string next = pendingScene;
                    pendingScene = null;
                    Load(next);
                }
            }
            finally
            {
                loading = false;
            }
        }

        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : "#" + index; }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        static void Load(string name)
        {
            foreach (GameObject go in Objects())
            {
                if (go.transform.parent == null && !go.dontDestroy)
                {
                    DestroyObject(go);
                }
            }
            activeScene = name;
            deferDepth++;
            try
            {
                scenes.Find(s => s.Key == name).Value();
            }
            finally
            {
                EndDefer();
            }
        }

        // Start (once) or a frame message to every enabled, awake script on an active object, over a snapshot.
        static void Call(string message)
        {
            bool start = message == "Start";
            List<Component> live = new List<Component>();
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    live.AddRange(go.components);
                }
            }
            foreach (Component c in live)
            {
                if (c is MonoBehaviour && c.started != start && !c.destroyed && c.awoken && ((Behaviour)c).enabledRaw && c.go.activeInHierarchy)
                {
                    c.started = true;
                    Send(c, message, null);
                }
            }
        }

        static void Resume(int when)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.Ready(when))
                {
                    co.Step();
                }
            }
        }

        // Awake (once) and OnEnable for a component whose object is active; deferred while a scene or a clone is built.
        internal static void Wake(Component c)
        {
            if (deferDepth > 0)
            {
                pending.Add(c);
                return;
            }
            if (c.destroyed || !c.go.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabledRaw && !c.enableCalled && !c.destroyed && c.go.activeInHierarchy)
            {
                c.enableCalled = true;
                Send(c, "OnEnable", null);
            }
        }

        internal static void EndDefer()
        {
            if (--deferDepth > 0)
            {
                return;
            }
            while (pending.Count > 0)
            {
                Component[] list = pending.ToArray();
                pending.Clear();
                foreach (Component c in list)
                {
                    Wake(c);
                }
            }
        }

        static List<GameObject> Subtree(GameObject root, bool activeOnly)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform t in list[i].transform.children)
                {
                    if (!activeOnly || t.gameObject.activeSelf)
                    {
                        list.Add(t.gameObject);
                    }
                }
            }
            return list;
        }

        // The object's activity in the hierarchy changed: wake its components, or disable them and stop their coroutines.
        internal static void ActivationChanged(GameObject root, bool active)
        {
            foreach (GameObject go in Subtree(root, true))
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (active)
                    {
                        Wake(c);
                    }
                    else
                    {
                        Disable(c);
                    }
                }
            }
        }

        static void Disable(Component c)
        {
            coroutines.RemoveAll(co => ReferenceEquals(co.owner, c) && co.Stop());
            if (c.enableCalled)
            {
                c.enableCalled = false;
                Send(c, "OnDisable", null);
            }
        }

        internal static void DestroyObject(GameObject root)
        {
            List<GameObject> all = Subtree(root, false);
            if (all.Exists(g => g.destroyed || dying.Contains(g)))
            {
                return;
            }
            dying.UnionWith(all);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Disable(c);
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.awoken)
                    {
                        Send(c, "OnDestroy", null);
                    }
                    c.destroyed = true;
                }
                go.destroyed = true;
                dying.Remove(go);
            }
            root.transform.Attach(null);
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(co => co.owner.destroyed && co.Stop());
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            Disable(c);
            if (c.awoken)
            {
                Send(c, "OnDestroy", null);
            }
            c.go.components.Remove(c);
            c.destroyed = true;
            invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
        }

        // A message method by name: private ones and those of base classes too, the most derived first.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && (found == null || m.GetParameters().Length == 1))
                    {
                        found = m;
                    }
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        // Calls the message on the component if it has it; a returned IEnumerator runs as a coroutine.
        internal static bool Send(Component c, string message, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null)
            {
                return false;
            }
            object result;
            try
            {
                result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (Exception e)
            {
                LogException(e is TargetInvocationException ? e.InnerException : e);
                return true;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && c is MonoBehaviour && !c.destroyed)
            {
                ((MonoBehaviour)c).StartCoroutine(routine);
            }
            return true;
        }

        // A script's exception is logged and the frame goes on, as in Unity.
        internal static void LogException(Exception e)
        {
            Debug.LogError(e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }
}
