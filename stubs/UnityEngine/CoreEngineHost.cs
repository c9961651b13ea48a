// Part of the engine stand-in (UnityEngine): the host side of the engine - the object registry and the frame loop
// that calls the MonoBehaviour messages by reflection, runs coroutines and Invoke timers and destroys at frame end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The fixed length of one frame: Time advances by this much per Step.</summary>
        public const float FrameTime = 1f / 30f;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Exceptions thrown by MonoBehaviour messages, coroutines and invokes (each also went to Debug.LogException).</summary>
        public static List<Exception> Exceptions { get; } = new List<Exception>();

        internal static GameObject s_ConstructingFor;
        internal static int s_SuppressMessages;

        private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
        private static readonly List<LevelLoad> s_LevelLoads = new List<LevelLoad>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_MethodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static bool s_QuitMessagesSent;
        private static string s_LevelsPath;

        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
            public bool cancelled;
        }

        private sealed class DestroyEntry
        {
            public Object target;
            public float due;
        }

        private sealed class LevelLoad
        {
            public string name;
            public int index;
            public bool additive;
            public AsyncOperation operation;
        }

        // ================= host API =================

        /// <summary>Sets the paths, creates the persistent folder and clears every object and all state of a previous run.
        /// levelsPath: the folder of the level files (<LevelName>.prefab, see PrefabLoader); without it every level is blank.</summary>
        public static void Init(string dataPath, string persistentDataPath, string levelsPath = null)
        {
            foreach (GameObject go in s_GameObjects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                    c.m_Destroyed = true;
            }
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_LevelLoads.Clear();
            s_SuppressMessages = 0;
            s_ConstructingFor = null;
            s_QuitMessagesSent = false;
            s_LevelsPath = levelsPath;
            QuitRequested = false;
            Exceptions.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset(dataPath, persistentDataPath);
            Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Reload();
        }

        /// <summary>One frame of the fixed length FrameTime (see Step(float)).</summary>
        public static void Step()
        {
            Step(FrameTime);
        }

        /// <summary>One frame, realDelta seconds after the last: FixedUpdate, Start, Update, Invoke timers, coroutines, LateUpdate,
        /// end-of-frame coroutines, destroys, level loads.</summary>
        public static void Step(float realDelta)
        {
            Time.BeginFrame(realDelta);

            while (Time.NextFixedStep())
            {
                CallOnAll("FixedUpdate", true);
                RunCoroutines(Coroutine.WaitKind.FixedUpdate);
            }
            Time.EndFixedSteps();

            CallStarts();
            CallOnAll("Update", true);
            Animation.SendEvents();
            RunInvokes();
            RunCoroutines(Coroutine.WaitKind.Frame);
            CallOnAll("LateUpdate", true);
            RunCoroutines(Coroutine.WaitKind.EndOfFrame);
            RunDestroys();
            RunLevelLoads();
            Input.EndFrame();

            if (QuitRequested && !s_QuitMessagesSent)
            {
                s_QuitMessagesSent = true;
                CallOnAll("OnApplicationQuit", false);
            }
        }

        /// <summary>Runs frames until n have run or Application.Quit was called; returns the frames run.</summary>
        public static int RunFrames(int n)
        {
            int ran = 0;
            while (ran < n && !QuitRequested)
            {
                Step();
                ran++;
            }
            return ran;
        }

        /// <summary>Runs frames in real time, as the engine does, until that many seconds have passed or Application.Quit was
        /// called: one frame every 1/Application.targetFrameRate s (FrameTime without one), Time.deltaTime the real time since
        /// the last frame. beforeFrame gets the seconds since the start before each frame (the host's input). Returns the frames run.</summary>
        public static int RunRealTime(float seconds, Action<float> beforeFrame = null)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            double last = 0, next = 0;
            int ran = 0;
            while (!QuitRequested && clock.Elapsed.TotalSeconds < seconds)
            {
                double interval = Application.targetFrameRate > 0 ? 1.0 / Application.targetFrameRate : FrameTime;
                double now = clock.Elapsed.TotalSeconds;
                if (beforeFrame != null)
                    beforeFrame((float)now);
                Step(ran == 0 ? (float)interval : (float)(now - last));
                last = now;
                ran++;
                next = Math.Max(next + interval, now);
                double wait = next - clock.Elapsed.TotalSeconds;
                if (wait > 0)
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            return ran;
        }

        // ================= registry =================

        internal static void RegisterGameObject(GameObject go)
        {
            s_GameObjects.Add(go);
        }

        internal static GameObject[] AllGameObjects()
        {
            return s_GameObjects.ToArray();
        }

        internal static Type FindTypeByName(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null && typeof(Component).IsAssignableFrom(t))
                    return t;
                try
                {
                    foreach (Type k in a.GetTypes())
                    {
                        if (k.Name == name && typeof(Component).IsAssignableFrom(k))
                            return k;
                    }
                }
                catch (ReflectionTypeLoadException)
                {
                }
            }
            return null;
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            GameObject previous = s_ConstructingFor;
            s_ConstructingFor = go;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            finally
            {
                s_ConstructingFor = previous;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type, bool addRequired = true)
        {
            // A destroyed GameObject gives null here, with nothing logged; Unity throws a
            // MissingReferenceException when AddComponent is called on one.
            if (go.m_Destroyed)
                return null;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type '" + type.FullName + "'");
                return null;
            }
            if (addRequired)
            {
                foreach (Type required in RequiredComponents(type))
                {
                    if (go.GetComponent(required) == null && !required.IsAbstract)
                        AddComponent(go, required);
                }
            }
            Component c;
            try
            {
                c = CreateComponent(go, type);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_Behaviours.Add(mb);
                if (s_SuppressMessages == 0 && go.activeInHierarchy)
                {
                    CallAwake(mb);
                    if (mb.m_Enabled && !mb.m_Destroyed && !mb.m_OnEnableCalled && go.activeInHierarchy)
                        CallOnEnable(mb);
                }
            }
            if (c is Renderer)
                ((Renderer)c).UpdateSeen();
            return c;
        }

        private static IEnumerable<Type> RequiredComponents(Type type)
        {
            foreach (object attribute in type.GetCustomAttributes(true))
            {
                Type at = attribute.GetType();
                if (at.Name != "RequireComponent" && at.Name != "RequireComponentAttribute")
                    continue;
                foreach (FieldInfo f in at.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.FieldType == typeof(Type) && f.GetValue(attribute) != null)
                        yield return (Type)f.GetValue(attribute);
                }
            }
        }

        // ================= messages =================

        /// <summary>The most derived method of that name (any visibility, base classes too) with no parameter, or with one if oneParameterAllowed.</summary>
        private static MethodInfo FindMethod(Type type, string name, bool oneParameterAllowed)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_MethodCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_MethodCache[type] = byName;
            }
            string key = oneParameterAllowed ? name + "/1" : name;
            MethodInfo found;
            if (byName.TryGetValue(key, out found))
                return found;
            found = null;
            for (Type k = type; k != null && k != typeof(MonoBehaviour) && found == null; k = k.BaseType)
            {
                foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    int count = m.GetParameters().Length;
                    if (count == 0 || (count == 1 && oneParameterAllowed))
                    {
                        if (found == null || count == 0)
                            found = m;
                    }
                }
            }
            byName[key] = found;
            return found;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        private static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            return null;
        }

        /// <summary>Calls a parameterless message (Awake, Update, an Invoke target ...) if the behaviour has it; exceptions are logged and recorded.</summary>
        internal static object CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            return m == null ? null : Invoke(mb, m, null);
        }

        /// <summary>An animation event to the behaviours of go that have its function: the parameter the function takes (the event
        /// itself, its int, float, string or object), as Unity passes it.</summary>
        internal static void SendAnimationEvent(GameObject go, AnimationEvent e)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                MethodInfo m = mb == null || mb.m_Destroyed ? null : FindMethod(mb.GetType(), e.functionName, true);
                // A behaviour without the event's function is skipped silently, and if no
                // component has it, nothing is logged; Unity logs an error that the AnimationEvent
                // has no receiver.
                if (m == null)
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                Type pt = ps.Length == 1 ? ps[0].ParameterType : null;
                object arg = pt == null ? null : pt == typeof(int) ? e.intParameter : pt == typeof(float) ? e.floatParameter
                    : pt == typeof(string) ? e.stringParameter : pt == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
                Invoke(mb, m, pt == null ? null : new object[] { arg });
            }
        }

        /// <summary>Calls a message that may take the one value (SendMessage, OnLevelWasLoaded); false if the behaviour has no such method.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object value, out object result)
        {
            result = null;
            MethodInfo m = FindMethod(mb.GetType(), name, true);
            if (m == null)
                return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (value != null && !pt.IsInstanceOfType(value))
                {
                    Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": the value is of type " + value.GetType().Name + ", the function takes " + pt.Name + ".");
                    return false;
                }
                args = new object[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
            }
            result = Invoke(mb, m, args);
            return true;
        }

        private static void CallAwake(MonoBehaviour mb)
        {
            mb.m_Awoken = true;
            CallMessage(mb, "Awake");
        }

        private static void CallOnEnable(MonoBehaviour mb)
        {
            mb.m_OnEnableCalled = true;
            CallMessage(mb, "OnEnable");
        }

        private static void CallOnDisable(MonoBehaviour mb)
        {
            mb.m_OnEnableCalled = false;
            CallMessage(mb, "OnDisable");
        }

        private static void CallStart(MonoBehaviour mb)
        {
            mb.m_Started = true;
            object result = CallMessage(mb, "Start");
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !mb.m_Destroyed)
                StartCoroutine(mb, routine, "Start");
        }

        private static void CallStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Started && !mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled && mb.m_GameObject.activeInHierarchy)
                    CallStart(mb);
            }
        }

        private static void CallOnAll(string message, bool needsStart)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Enabled || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy)
                    continue;
                if (needsStart && !mb.m_Started)
                {
                    CallStart(mb);
                    if (mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy)
                        continue;
                }
                CallMessage(mb, message);
            }
        }

        internal static void CallOnLevelWasLoaded(int level)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
                {
                    object ignored;
                    CallMessage(mb, "OnLevelWasLoaded", level, out ignored);
                }
            }
        }

        /// <summary>SendMessage to the behaviours of one object; true if one had the method.</summary>
        internal static bool SendMessageTo(GameObject go, string methodName, object value)
        {
            if (go == null || !go.activeInHierarchy)
                return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                    continue;
                object ignored;
                received |= CallMessage(mb, methodName, value, out ignored);
            }
            return received;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string methodName, object value)
        {
            object result;
            if (!CallMessage(mb, methodName, value, out result))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return result as IEnumerator;
        }

        // ================= activation =================

        internal static void HierarchyActiveChanged(GameObject root, bool nowActive)
        {
            if (s_SuppressMessages > 0)
                return;
            foreach (Transform t in root.AllTransforms())
            {
                GameObject go = t.m_GameObject;
                foreach (Component c in go.m_Components.ToArray())
                {
                    Animation animation = c as Animation;
                    if (animation != null && nowActive && go.activeInHierarchy && animation.enabled)
                        animation.PlayAutomatically();
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed)
                        continue;
                    if (nowActive)
                    {
                        if (!go.activeInHierarchy)
                            continue;
                        if (!mb.m_Awoken)
                            CallAwake(mb);
                        if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && go.activeInHierarchy)
                            CallOnEnable(mb);
                    }
                    else
                    {
                        if (go.activeInHierarchy)
                            continue;
                        if (mb.m_OnEnableCalled)
                            CallOnDisable(mb);
                        StopCoroutines(mb, co => true);
                    }
                }
            }
            foreach (Transform t in root.AllTransforms())
                foreach (Renderer r in t.m_GameObject.GetComponents<Renderer>())
                    r.UpdateSeen();
        }

        internal static void BehaviourEnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy || s_SuppressMessages > 0)
                return;
            if (mb.m_Enabled)
            {
                if (!mb.m_Awoken)
                    CallAwake(mb);
                if (!mb.m_OnEnableCalled && mb.m_Enabled)
                    CallOnEnable(mb);
            }
            else if (mb.m_OnEnableCalled)
            {
                CallOnDisable(mb);
            }
        }

        // ================= coroutines =================

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner.m_GameObject != null ? owner.m_GameObject.name : "") + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Routine = routine;
            co.m_MethodName = methodName;
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            if (co.m_Done)
                return;
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (co.m_Done)
                return;
            if (!more)
            {
                Finish(co);
                return;
            }
            SetWait(co, co.m_Routine.Current);
        }

        private static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
            Coroutine[] waiters = co.m_Waiters.ToArray();
            co.m_Waiters.Clear();
            foreach (Coroutine waiter in waiters)
            {
                if (!waiter.m_Done && waiter.m_Wait == Coroutine.WaitKind.Child)
                    Advance(waiter);
            }
        }

        private static void SetWait(Coroutine co, object yielded)
        {
            co.m_MinFrame = Time.frameCount + 1;
            co.m_Async = null;
            if (yielded == null)
            {
                co.m_Wait = Coroutine.WaitKind.Frame;
            }
            else if (yielded is WaitForSeconds)
            {
                co.m_Wait = Coroutine.WaitKind.Seconds;
                co.m_ResumeTime = Time.time + ((WaitForSeconds)yielded).m_Seconds;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                co.m_Wait = Coroutine.WaitKind.EndOfFrame;
            }
            else if (yielded is WaitForFixedUpdate)
            {
                co.m_Wait = Coroutine.WaitKind.FixedUpdate;
            }
            else if (yielded is Coroutine)
            {
                Coroutine child = (Coroutine)yielded;
                if (child.m_Done)
                {
                    co.m_Wait = Coroutine.WaitKind.Frame;
                }
                else
                {
                    co.m_Wait = Coroutine.WaitKind.Child;
                    child.m_Waiters.Add(co);
                }
            }
            else if (yielded is AsyncOperation)
            {
                co.m_Wait = Coroutine.WaitKind.Async;
                co.m_Async = (AsyncOperation)yielded;
            }
            else if (yielded is IEnumerator)
            {
                Coroutine child = StartCoroutine(co.m_Owner, (IEnumerator)yielded, null);
                if (child == null || child.m_Done)
                {
                    co.m_Wait = Coroutine.WaitKind.Frame;
                }
                else
                {
                    co.m_Wait = Coroutine.WaitKind.Child;
                    child.m_Waiters.Add(co);
                }
            }
            else
            {
                co.m_Wait = Coroutine.WaitKind.Frame;
            }
        }

        private static void RunCoroutines(Coroutine.WaitKind phase)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                    continue;
                MonoBehaviour owner = co.m_Owner;
                if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
                {
                    Stop(co);
                    continue;
                }
                bool ready = false;
                switch (co.m_Wait)
                {
                    case Coroutine.WaitKind.Frame:
                        ready = phase == Coroutine.WaitKind.Frame && Time.frameCount >= co.m_MinFrame;
                        break;
                    case Coroutine.WaitKind.Seconds:
                        ready = phase == Coroutine.WaitKind.Frame && Time.frameCount >= co.m_MinFrame && Time.time >= co.m_ResumeTime;
                        break;
                    case Coroutine.WaitKind.EndOfFrame:
                        ready = phase == Coroutine.WaitKind.EndOfFrame;
                        break;
                    case Coroutine.WaitKind.FixedUpdate:
                        ready = phase == Coroutine.WaitKind.FixedUpdate && Time.frameCount >= co.m_MinFrame;
                        break;
                    case Coroutine.WaitKind.Async:
                        ready = phase == Coroutine.WaitKind.Frame && co.m_Async.isDone;
                        break;
                }
                if (ready)
                    Advance(co);
            }
        }

        private static void Stop(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Owner == (object)owner && !co.m_Done && match(co))
                    Stop(co);
            }
        }

        // ================= invoke timers =================

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            if (FindMethod(target.GetType(), method, false) == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            InvokeEntry e = new InvokeEntry();
            e.target = target;
            e.method = method;
            e.due = Time.time + Math.Max(0f, delay);
            e.repeat = repeat;
            s_Invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.target == (object)target && (method == null || e.method == method))
                {
                    e.cancelled = true;
                    s_Invokes.Remove(e);
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (!e.cancelled && e.target == (object)target && (method == null || e.method == method))
                    return true;
            }
            return false;
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.cancelled || e.due > Time.time)
                    continue;
                if (e.target.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (e.repeat > 0f)
                    e.due += e.repeat;
                else
                    s_Invokes.Remove(e);
                CallMessage(e.target, e.method);
            }
        }

        // ================= destroying =================

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            DestroyEntry e = new DestroyEntry();
            e.target = obj;
            e.due = Time.time + Math.Max(0f, delay);
            s_Destroys.Add(e);
            if (delay <= 0f)
                obj.m_DestroyPending = true;
        }

        private static void RunDestroys()
        {
            foreach (DestroyEntry e in s_Destroys.ToArray())
            {
                if (e.due > Time.time)
                    continue;
                s_Destroys.Remove(e);
                DestroyNow(e.target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.m_Destroying)
                return;
            if (obj is GameObject)
            {
                DestroyGameObject((GameObject)obj);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                return;
            }
            obj.m_Destroying = true;
            Component c = obj as Component;
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.m_OnEnableCalled)
                        CallOnDisable(mb);
                    if (mb.m_Awoken)
                        CallMessage(mb, "OnDestroy");
                    ForgetBehaviour(mb);
                }
                if (c.m_GameObject != null)
                    c.m_GameObject.m_Components.Remove(c);
                c.OnEngineDestroy();
                return;
            }
            obj.OnEngineDestroy();
        }

        private static void ForgetBehaviour(MonoBehaviour mb)
        {
            StopCoroutines(mb, co => true);
            CancelInvokes(mb, null);
            s_Behaviours.Remove(mb);
        }

        private static void DestroyGameObject(GameObject root)
        {
            if (root.m_Destroyed || root.m_Destroying)
                return;
            List<GameObject> all = new List<GameObject>();
            foreach (Transform t in root.AllTransforms())
            {
                if (t.m_GameObject.m_Destroying)
                    continue;
                all.Add(t.m_GameObject);
                t.m_GameObject.m_Destroying = true;
                foreach (Component c in t.m_GameObject.m_Components)
                    c.m_Destroying = true;
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed && mb.m_OnEnableCalled)
                        CallOnDisable(mb);
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed && mb.m_Awoken)
                        CallMessage(mb, "OnDestroy");
                }
            }
            if (root.m_Transform.m_Parent != null)
                root.m_Transform.DetachFromParent();
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                        ForgetBehaviour(mb);
                    c.OnEngineDestroy();
                }
                go.OnEngineDestroy();
                s_GameObjects.Remove(go);
            }
        }

        // ================= levels =================

        internal static AsyncOperation QueueLevelLoad(string name, int index, bool additive)
        {
            LevelLoad load = new LevelLoad();
            load.name = name;
            load.index = index;
            load.additive = additive;
            load.operation = new AsyncOperation();
            s_LevelLoads.Add(load);
            return load.operation;
        }

        internal static bool IsLoadingLevel
        {
            get { return s_LevelLoads.Count > 0; }
        }

        private static void RunLevelLoads()
        {
            while (s_LevelLoads.Count > 0)
            {
                LevelLoad load = s_LevelLoads[0];
                if (!load.operation.allowSceneActivation)
                {
                    load.operation.m_Progress = 0.9f;
                    return;
                }
                s_LevelLoads.RemoveAt(0);
                if (!load.additive)
                {
                    foreach (GameObject go in AllGameObjects())
                    {
                        if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad && !go.m_IsTemplate)
                            DestroyGameObject(go);
                    }
                    Application.SetLoadedLevel(load.name, load.index);
                }
                string levelFile = s_LevelsPath == null ? null : Path.Combine(s_LevelsPath, load.name + ".prefab");
                if (levelFile != null && File.Exists(levelFile))
                    PrefabLoader.InstantiateLevel(levelFile);
                load.operation.SetDone();
                if (!load.additive)
                    CallOnLevelWasLoaded(load.index);
            }
        }

        // ================= Instantiate field copy =================

        internal static void CopySerializedFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour)
                ((Behaviour)target).m_Enabled = ((Behaviour)source).m_Enabled;
            Assembly engine = typeof(Object).Assembly;
            for (Type k = source.GetType(); k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
            {
                bool engineType = k.Assembly == engine;
                foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
                        continue;
                    if (!engineType && !IsSerialized(f))
                        continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map, 0, engineType));
                }
            }
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
                return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType)
                return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized || !IsSerializableType(f.FieldType))
                return false;
            if (f.IsPublic)
                return true;
            foreach (object a in f.GetCustomAttributes(true))
            {
                string n = a.GetType().Name;
                if (n == "SerializeField" || n == "SerializeFieldAttribute")
                    return true;
            }
            return false;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth, bool shallow)
        {
            if (value == null)
                return null;
            Object uo = value as Object;
            if (uo != null)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : value;
            }
            if ((object)value is Object)
                return value;
            Type t = value.GetType();
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
                return value;
            if (t.IsPrimitive || t.IsEnum || value is string || shallow && !(value is Array) && !(value is IList))
                return value;
            if (depth > 7)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1)
                {
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1, shallow), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, map, depth + 1, shallow));
                return list;
            }
            if (shallow)
                return value;
            if (t.IsValueType || (t.Attributes & TypeAttributes.Serializable) != 0)
            {
                object copy = t.IsValueType ? value : CloneMemberwise(value);
                if (copy == null)
                    return value;
                foreach (FieldInfo f in AllInstanceFields(t))
                {
                    if (f.IsInitOnly || f.IsLiteral || !IsSerialized(f))
                        continue;
                    f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1, false));
                }
                return copy;
            }
            return value;
        }

        private static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static object CloneMemberwise(object value)
        {
            return s_MemberwiseClone.Invoke(value, null);
        }

        private static IEnumerable<FieldInfo> AllInstanceFields(Type t)
        {
            for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    yield return f;
            }
        }
    }
}
