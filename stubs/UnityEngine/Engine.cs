// Stand-in for the Unity engine's runtime core (UnityEngine): object lists, messages, life cycle, placeholders, cloning, frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();      // live, creation order
        internal static readonly List<Component> components = new List<Component>();    // live, add order
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<Type, List<Action<Component>>> prefabData = new Dictionary<Type, List<Action<Component>>>();

        sealed class InvokeEntry { public MonoBehaviour target; public string method; public double due; public bool done; }

        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<GameObject> s_PendingDestroys = new List<GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, List<FieldInfo>> s_SerializedFields = new Dictionary<Type, List<FieldInfo>>();
        [ThreadStatic] static List<Type> t_Path;   // component types whose placeholders are being built

        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
        }

        // ---------- messages ----------

        // The most derived method of that name (any access), taking no parameters or the given one.
        internal static MethodInfo FindMethod(Type type, string name, Type argType = null)
        {
            var key = (type, name, argType == null ? 0 : 1);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            Type[] sig = argType == null ? Type.EmptyTypes : new[] { argType };
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                found = t.GetMethod(name, Declared, null, sig, null);
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>
        /// A message written as an IEnumerator, such as a coroutine Start, only has its enumerator
        /// created here and its body never runs, whereas Unity runs it as a coroutine.
        /// </summary>
        internal static void Send(Component c, string name) { Call(c, FindMethod(c.GetType(), name), null); }

        // Calls a message; an exception is reported as the engine does, and the caller goes on.
        internal static void Call(Component c, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e, c); }
        }

        internal static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.mEnabled; }

        // ---------- life cycle ----------

        internal static void Attach(GameObject go, Component c)
        {
            c.mGameObject = go;
            c.mUpdate = FindMethod(c.GetType(), "Update");
            go.mComponents.Add(c);
            components.Add(c);
        }

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                && !IsEngineBase(t) && t != typeof(Transform);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(RectTransform)) { go.UseRectTransform(); return go.transform; }
            if (type == typeof(Transform)) return go.transform;
            if (type == null || !CanAdd(type)) throw new ArgumentException("AddComponent: can't add " + type);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && FindOn(go, req.m_Type0) == null) AddComponent(go, req.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            RunPrefabData(c);
            // Unlike Unity, which leaves an unassigned serialized reference null, each such
            // GameObject, Transform or component field gets a new child object named after the
            // field, unless its type is already being built higher up the chain.
            MakePlaceholders(c);
            if (go.activeInHierarchy) Activate(c);
            return c;
        }

        static Component FindOn(GameObject go, Type t)
        {
            foreach (Component c in go.mComponents) if (!c.mDestroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }

        static void RunPrefabData(Component c)
        {
            var chain = new List<Type>();
            for (Type t = c.GetType(); t != null && !IsEngineBase(t); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
            {
                if (!prefabData.TryGetValue(t, out var setups)) continue;
                foreach (var setup in setups.ToArray())
                {
                    try { setup(c); }
                    catch (Exception e) { Debug.LogException(e, c); }
                }
            }
        }

        // Awake once, then OnEnable if enabled and active in the hierarchy.
        internal static void Activate(Component c)
        {
            if (c.mDestroyed) return;
            if (!c.mAwoken) { c.mAwoken = true; Send(c, "Awake"); }
            if (!c.mDestroyed && !c.mEnableCalled && IsEnabled(c) && c.mGameObject.activeInHierarchy)
            {
                c.mEnableCalled = true;
                Send(c, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            if (c.mEnableCalled) { c.mEnableCalled = false; Send(c, "OnDisable"); }
            if (c is MonoBehaviour mb) StopCoroutines(mb);
        }

        // Active-in-hierarchy of go changed: (de)activate its components and its children's.
        internal static void Propagate(GameObject go, bool active, bool top)
        {
            if (go.mDestroyed || (!top && !go.mActiveSelf)) return;
            foreach (Component c in go.mComponents.ToArray())
            {
                if (go.activeInHierarchy != active) return;   // a message changed it again
                if (active) Activate(c); else Deactivate(c);
            }
            foreach (Transform child in go.transform.mChildren.ToArray()) Propagate(child.gameObject, active, false);
        }

        // ---------- placeholders ----------

        // The fields the engine would serialize: public or [SerializeField], not static/readonly/[NonSerialized]; base classes first.
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            if (s_SerializedFields.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                var level = new List<FieldInfo>();
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        level.Add(f);
                list.InsertRange(0, level);
            }
            s_SerializedFields[type] = list;
            return list;
        }

        static void MakePlaceholders(Component c)
        {
            List<Type> path = t_Path ?? (t_Path = new List<Type>());
            path.Add(c.GetType());
            try
            {
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    Type ft = f.FieldType;
                    bool isGo = ft == typeof(GameObject);
                    if (!isGo && !(ft == typeof(Transform) || ft == typeof(RectTransform) || CanAdd(ft))) continue;
                    if (f.GetValue(c) is Object current && !current.mDestroyed) continue;
                    if (!isGo && path.Contains(ft)) continue;
                    if (c.mDestroyed) return;
                    GameObject child = new GameObject(f.Name);
                    child.mIsPlaceholder = true;
                    child.transform.SetParent(c.transform, false);
                    object value;
                    if (isGo) value = child;
                    else if (ft == typeof(Transform)) value = child.transform;
                    else value = AddComponent(child, ft);
                    f.SetValue(c, value);
                }
            }
            finally { path.RemoveAt(path.Count - 1); }
        }

        // ---------- cloning ----------

        // A copy of the object (or of the component's object) with its children: under the parent it
        // keeps the original's local position, without one it takes the original's world position.
        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
            Transform ct = clone.transform;
            if ((object)parent != null)
            {
                ct.mParent = parent;
                parent.mChildren.Add(ct);
            }
            else ct.localPosition = source.transform.position;
            if (clone.activeInHierarchy) Propagate(clone, true, true);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            if (src.transform is RectTransform) go.UseRectTransform();
            go.mActiveSelf = src.mActiveSelf;
            go.mIsPlaceholder = src.mIsPlaceholder;
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.mComponents.ToArray())
            {
                if (c is Transform || c.mDestroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc).mEnabled = b.mEnabled;
                Attach(go, nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.mChildren.ToArray())
            {
                if (child.mDestroyed) continue;
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.mParent = go.transform;
                go.transform.mChildren.Add(cc.transform);
            }
            return go;
        }

        // No new placeholders are made for a clone: a field left null in the original (the path rule)
        // stays null, as the original has it.
        // Copies the fields shallowly; references into the cloned hierarchy point at the clone's
        // counterparts; arrays and lists get new copies. Delegates (event subscriptions), readonly
        // fields and other collections keep the new component's own initial values.
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    // Private and NonSerialized fields are copied too, and references to plain
                    // class instances are shared; Unity's Instantiate copies only serialized
                    // fields and gives serializable class instances their own copies.
                    if (f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object v = f.GetValue(src);
                    if (v is Object) v = Remap(v, map);
                    else if (v is Array arr)
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                        v = copy;
                    }
                    else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in list) copy.Add(Remap(item, map));
                        v = copy;
                    }
                    else if (v is IEnumerable && !(v is string)) continue;
                    f.SetValue(dst, v);
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            return v is Object o && map.TryGetValue(o, out Object mapped) ? mapped : v;
        }

        // ---------- destruction ----------

        internal static void Destroy(GameObject go)
        {
            if (go == null) return;
            MarkTree(go);
            s_PendingDestroys.Add(go);
        }

        static void MarkTree(GameObject go)
        {
            go.mDestroyed = true;
            foreach (Component c in go.mComponents) c.mDestroyed = true;
            foreach (Transform child in go.transform.mChildren) MarkTree(child.gameObject);
        }

        static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.mChildren.ToArray()) CollectTree(child.gameObject, all);
        }

        // Sends OnDisable then OnDestroy for everything destroyed, and unlinks it.
        internal static void FlushDestroys()
        {
            bool any = false;
            while (s_PendingDestroys.Count > 0)
            {
                GameObject go = s_PendingDestroys[0];
                s_PendingDestroys.RemoveAt(0);
                any = true;
                FinishGameObject(go);
            }
            if (!any) return;
            objects.RemoveAll(g => g.mFinished);
            components.RemoveAll(c => c.mFinished);
            coroutines.RemoveAll(co => co.mDone);
            s_Invokes.RemoveAll(e => e.done);
        }

        static void FinishGameObject(GameObject go)
        {
            if (go.mFinished) return;
            var all = new List<GameObject>();
            CollectTree(go, all);
            foreach (GameObject g in all)
                foreach (Component c in g.mComponents.ToArray())
                    if (c.mEnableCalled && !c.mFinished) { c.mEnableCalled = false; Send(c, "OnDisable"); }
            foreach (GameObject g in all)
                foreach (Component c in g.mComponents.ToArray())
                    if (c.mAwoken && !c.mFinished) { c.mFinished = true; Send(c, "OnDestroy"); }
            all.Clear();
            CollectTree(go, all);   // anything parented during the messages goes too
            Transform p = go.transform.mParent;
            if ((object)p != null) p.mChildren.Remove(go.transform);
            foreach (GameObject g in all)
            {
                g.mDestroyed = g.mFinished = true;
                foreach (Component c in g.mComponents) Unlink(c);
            }
        }

        static void Unlink(Component c)
        {
            c.mDestroyed = c.mFinished = true;
            if (c is MonoBehaviour mb) { StopCoroutines(mb); CancelInvokes(mb, null); }
        }

        // ---------- invokes ----------

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            if (FindMethod(target.GetType(), method) == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new InvokeEntry { target = target, method = method, due = Time.s_Time + Math.Max(0f, time) });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (e.target == (object)target && (method == null || e.method == method)) e.done = true;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.done || e.due > Time.s_Time) continue;
                e.done = true;
                if (!e.target.mDestroyed) Call(e.target, FindMethod(e.target.GetType(), e.method), null);
            }
            s_Invokes.RemoveAll(e => e.done);
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.mDestroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { mOwner = owner, mRoutine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine to its next yield: WaitForSeconds waits that long, anything else a frame.
        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.mRoutine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e, co.mOwner); more = false; }
            if (co.mDone) return;
            if (!more) { co.mDone = true; return; }
            co.mYieldFrame = Time.frameCount;
            // A yielded Coroutine, WaitUntil or WaitForEndOfFrame also waits one frame here,
            // whereas Unity waits for the coroutine to finish, for the condition to hold or for
            // the frame to end.
            co.mResumeTime = co.mRoutine.Current is WaitForSeconds w ? Time.s_Time + w.mSeconds : -1;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.mOwner == (object)owner) co.mDone = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.mDone) continue;
                if (co.mOwner.mDestroyed) { co.mDone = true; continue; }
                if (Time.frameCount <= co.mYieldFrame || Time.s_Time < co.mResumeTime) continue;
                Step(co);
            }
            coroutines.RemoveAll(co => co.mDone);
        }

        // ---------- frames ----------

        internal static void Tick(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.s_Time += Time.deltaTime;
            Time.s_Realtime += dt;
            Time.frameCount++;
            try
            {
                // Invokes and coroutines run before Start and Update, and only Start and Update
                // are sent; Unity resumes coroutines after Update and also sends FixedUpdate and
                // LateUpdate.
                RunInvokes();
                RunCoroutines();
                Component[] all = components.ToArray();
                foreach (Component c in all)
                    if (!c.mStarted && c.mAwoken && !c.mDestroyed && IsEnabled(c) && c.mGameObject.activeInHierarchy)
                    {
                        c.mStarted = true;
                        Send(c, "Start");
                    }
                foreach (Component c in all)
                    if (c.mUpdate != null && c.mStarted && !c.mDestroyed && IsEnabled(c) && c.mGameObject.activeInHierarchy)
                        Call(c, c.mUpdate, null);
                FlushDestroys();
            }
            finally { Input.ClearFrame(); }
        }

        // Every live root object not kept across scenes goes (with its messages), then the scene is built.
        internal static void LoadScene(string name)
        {
            // The scene is swapped before this returns; Unity's SceneManager.LoadScene finishes
            // loading on the next frame.
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.mDestroyed && (object)go.transform.mParent == null && !go.mDontDestroyOnLoad) Destroy(go);
            FlushDestroys();
            build();
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            // By index, without copying: this runs often (singleton lookups).
            if (type == typeof(GameObject))
            {
                for (int i = 0; i < objects.Count; i++)
                    if (!objects[i].mDestroyed && objects[i].activeInHierarchy) yield return objects[i];
                yield break;
            }
            for (int i = 0; i < components.Count; i++)
            {
                Component c = components[i];
                if (!c.mDestroyed && type.IsInstanceOfType(c) && c.mGameObject.activeInHierarchy) yield return c;
            }
        }

        internal static void SendToAll(string name, Type argType, object arg)
        {
            foreach (Component c in components.ToArray())
            {
                if (c.mDestroyed || !c.mAwoken) continue;
                Call(c, FindMethod(c.GetType(), name, argType), argType == null ? null : new[] { arg });
            }
        }

        // Everything goes: the live objects with their messages, so nothing stays subscribed to static
        // events; whatever those messages made, without.
        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.mDestroyed && (object)go.transform.mParent == null) Destroy(go);
            FlushDestroys();
            foreach (GameObject go in objects) go.mDestroyed = go.mFinished = true;
            foreach (Component c in components) c.mDestroyed = c.mFinished = true;
            foreach (Coroutine co in coroutines) co.mDone = true;
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            scenes.Clear();
            prefabData.Clear();
            s_Invokes.Clear();
            s_PendingDestroys.Clear();
            t_Path?.Clear();
        }
    }
}
