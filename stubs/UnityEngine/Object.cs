// Stand-in for the Unity engine's Object base class (UnityEngine): names, cloning, destruction, lookups.

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal bool mDestroyed;
        string mName = "";
        readonly int mInstanceId = ++s_NextId;

        public virtual string name { get { return mName; } set { mName = value ?? ""; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Destroyed objects compare equal to null, as in the engine.
        static bool IsNull(Object o) { return (object)o == null || o.mDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other == null) return mDestroyed;
            Object o = other as Object;
            return (object)o != null && this == o;
        }

        public override int GetHashCode() { return mInstanceId; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Instantiate(original, parent);
        }

        /// <summary>
        /// Only GameObjects can be destroyed through this stub, whereas Unity's Destroy accepts any
        /// Object, components included.
        /// </summary>
        public static void Destroy(GameObject obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component c) go = c.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.mDontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Engine.FindLive(typeof(T))) return (T)o;
            return null;
        }
    }
}
