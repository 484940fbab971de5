// Stand-in for Unity's player loop: keeps the scene's objects, sends the lifecycle messages in Unity's
// order (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), runs
// coroutines, Invoke and timed engine events, copies hierarchies for Instantiate and destroys objects
// at the end of the frame. The host calls Frame for each frame; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        class Timer
        {
            public Object owner;
            public float due;
            public Action action;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static int buildDepth;
        static List<GameObject> built = new List<GameObject>();

        /// <summary>Exceptions thrown by the game's code; Unity logs them and goes on, and so does this loop.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Called once a frame after FixedUpdate, for the physics stand-in.</summary>
        internal static Action physicsStep;

        /// <summary>Clears every object, coroutine, timer and the time, for a new run in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in new List<GameObject>(objects))
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            Errors.Clear();
            SceneManager.ResetLoads();
            Time.Reset();
        }

        /// <summary>Runs build with the lifecycle held back, as a scene load does: objects are created and
        /// wired first, then each active one gets Awake and OnEnable.</summary>
        public static void Build(Action build)
        {
            List<GameObject> outer = built;
            built = new List<GameObject>();
            buildDepth++;
            try
            {
                build();
            }
            finally
            {
                buildDepth--;
            }
            List<GameObject> created = built;
            built = outer;
            built.AddRange(created);
            if (buildDepth == 0)
            {
                foreach (GameObject go in created)
                {
                    if (go.transform.parent == null && go.activeInHierarchy)
                    {
                        Activate(go);
                    }
                }
            }
        }

        /// <summary>Makes a prefab of go: an asset outside the scene that only Instantiate copies.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                MakeAsset(child.gameObject);
            }
            return go;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (buildDepth > 0)
            {
                built.Add(go);
            }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && !go.isAsset)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindActive(Type type)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type == typeof(GameObject))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                return;
            }
            behaviours.Add(mb);
            if (buildDepth == 0 && c.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledField && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (buildDepth > 0 || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && go.activeInHierarchy)
                {
                    Wake(mb);
                }
                else if (c is Animator && ((Animator)c).enabledField)
                {
                    // An animator that comes alive enters its state again, and that state's clip runs.
                    ((Animator)c).Enter();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Disable(mb);
                    StopCoroutines(mb, co => true);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.enabledField)
            {
                Wake(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (t > 0f)
            {
                After(obj, t, () => pendingDestroy.Add(obj));
            }
            else if (!pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.destroyed = true;
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                objects.Remove(go);
                return;
            }
            DestroyComponent((Component)obj);
            ((Component)obj).gameObject.components.Remove((Component)obj);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Disable(mb);
                StopCoroutines(mb, co => true);
                CancelInvokes(mb, null);
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        /// <summary>Runs action after seconds of game time, unless owner is destroyed first.</summary>
        public static void After(Object owner, float seconds, Action action)
        {
            timers.Add(new Timer { owner = owner, due = Time.time + seconds, action = action });
        }

        /// <summary>One frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            RunStarts();
            // FixedUpdate, and the physics step after it, run exactly once per Frame whatever dt
            // is; Unity runs them zero or more times a frame on its fixed timestep.
            CallAll("FixedUpdate");
            if (physicsStep != null)
            {
                physicsStep();
            }
            CallAll("Update");
            RunInvokes();
            RunTimers();
            RunCoroutines(false);
            CallAll("LateUpdate");
            RunCoroutines(true);
            SceneManager.EndOfFrame();
            foreach (Object o in pendingDestroy.ToArray())
            {
                pendingDestroy.Remove(o);
                DestroyNow(o);
            }
            Input.EndFrame();
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.onEnableCalled && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    MethodInfo start = FindMethod(mb.GetType(), "Start", 0);
                    if (start != null && typeof(IEnumerator).IsAssignableFrom(start.ReturnType))
                    {
                        IEnumerator routine = null;
                        Run(() => routine = (IEnumerator)start.Invoke(mb, null));
                        if (routine != null)
                        {
                            StartCoroutine(mb, routine, null);
                        }
                    }
                    else
                    {
                        Call(mb, "Start");
                    }
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    Call(mb, message);
                }
            }
        }

        /// <summary>Sends a message (with value, or none when null) to every active object's scripts, as Unity does for application focus, pause and quit.</summary>
        public static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.isActiveAndEnabled)
                {
                    MethodInfo m = FindMethod(mb.GetType(), message, value == null ? 0 : 1);
                    if (m != null)
                    {
                        Run(() => m.Invoke(mb, value == null ? null : new object[] { value }));
                    }
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethod)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methodCache[key] = found;
            return found;
        }

        static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m != null)
            {
                Run(() => m.Invoke(mb, null));
            }
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(mb.GetType(), methodName, 1);
                if (m != null && hasValue)
                {
                    Run(() => m.Invoke(mb, new object[] { value }));
                    continue;
                }
                m = FindMethod(mb.GetType(), methodName, 0);
                if (m != null)
                {
                    Run(() => m.Invoke(mb, null));
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.time + time });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)mb && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invokes.Exists(i => i.owner == (object)mb && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.due > Time.time || !invokes.Contains(entry))
                {
                    continue;
                }
                invokes.Remove(entry);
                // As in Unity, a pending Invoke runs on an object deactivated meanwhile; only destruction
                // or CancelInvoke drops it.
                if (!entry.owner.destroyed)
                {
                    Call(entry.owner, entry.method);
                }
            }
        }

        static void RunTimers()
        {
            foreach (Timer timer in timers.ToArray())
            {
                if (timer.due <= Time.time)
                {
                    timers.Remove(timer);
                    if (!ReferenceEquals(timer.owner, null) && timer.owner.destroyed)
                    {
                        continue;
                    }
                    Run(timer.action);
                }
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, root = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == (object)mb && match(co))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved = false;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    co.stack.Push((IEnumerator)current);
                    continue;
                }
                co.waitFor = current;
                co.waitFrame = Time.frameCount;
                if (current is WaitForSeconds)
                {
                    co.waitUntil = Time.time + ((WaitForSeconds)current).seconds;
                }
                else if (current is WaitForSecondsRealtime)
                {
                    co.waitUntil = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)current).seconds;
                }
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitFor;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= co.waitUntil;
            }
            if (w is WaitForSecondsRealtime)
            {
                return Time.realtimeSinceStartup >= co.waitUntil;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).done;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            return Time.frameCount > co.waitFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && !co.owner.destroyed && co.owner.gameObject.activeInHierarchy && Ready(co, endOfFrame))
                {
                    Step(co);
                }
            }
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyObjects(source, map);
                foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                {
                    if (pair.Key is Component)
                    {
                        CopyFields((Component)pair.Key, (Component)pair.Value, map);
                    }
                }
                copy.name = source.name + "(Clone)";
                if (parent != null)
                {
                    copy.transform.SetParent(parent, false);
                }
                if (position.HasValue)
                {
                    copy.transform.position = position.Value;
                }
                if (rotation.HasValue)
                {
                    copy.transform.rotation = rotation.Value;
                }
            });
            if (buildDepth == 0 && copy.transform.parent != null)
            {
                Activate(copy);
            }
            return map[original];
        }

        static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfField = source.activeSelfField;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                if (cc is MonoBehaviour)
                {
                    behaviours.Add((MonoBehaviour)cc);
                }
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyObjects(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform)
            {
                Transform a = (Transform)from, b = (Transform)to;
                b.localPosition = a.localPosition;
                b.localRotation = a.localRotation;
                b.localScale = a.localScale;
                if (a is RectTransform)
                {
                    ((RectTransform)b).sizeDelta = ((RectTransform)a).sizeDelta;
                }
                return;
            }
            if (from is Behaviour)
            {
                ((Behaviour)to).enabledField = ((Behaviour)from).enabledField;
            }
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engineType || Serialized(f))
                    {
                        object value;
                        if (TryCopy(f.GetValue(from), f.FieldType, map, engineType, out value))
                        {
                            f.SetValue(to, value);
                        }
                    }
                }
            }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, bool engineType, out object copy)
        {
            copy = value;
            // A null reference field stays null in the copy; Unity's serializer would give a field
            // of a serializable plain class a new instance instead.
            if (value == null || value is string || type.IsPrimitive || type.IsEnum)
            {
                return true;
            }
            if (value is Object)
            {
                Object mapped;
                copy = map.TryGetValue((Object)value, out mapped) ? mapped : value;
                return true;
            }
            if (type.IsValueType)
            {
                return true;
            }
            if (value is Array)
            {
                Array a = (Array)value;
                Array b = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object item;
                    if (!TryCopy(a.GetValue(i), type.GetElementType(), map, engineType, out item))
                    {
                        return false;
                    }
                    b.SetValue(item, i);
                }
                copy = b;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList a = (IList)value;
                IList b = (IList)Activator.CreateInstance(type);
                Type itemType = type.GetGenericArguments()[0];
                foreach (object x in a)
                {
                    object item;
                    if (!TryCopy(x, itemType, map, engineType, out item))
                    {
                        return false;
                    }
                    b.Add(item);
                }
                copy = b;
                return true;
            }
            if (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object b = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object item;
                    if (Serialized(f) && TryCopy(f.GetValue(value), f.FieldType, map, engineType, out item))
                    {
                        f.SetValue(b, item);
                    }
                }
                copy = b;
                return true;
            }
            return engineType;
        }
    }
}
