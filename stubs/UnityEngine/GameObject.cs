// Stand-in for the Unity engine's GameObject (UnityEngine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mIsPlaceholder;          // made as a blank stand-in for a serialized reference
        internal bool mDontDestroyOnLoad;
        internal bool mFinished;               // destruction completed (messages sent, unlinked)

        public GameObject(string name)
        {
            this.name = name;
            Engine.Attach(this, new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)mComponents[0]; } }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!mActiveSelf) return false;
                Transform p = transform.mParent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            if (was != activeInHierarchy) Engine.Propagate(this, !was, true);
        }

        public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
                if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
            // A blank placeholder becomes what the code asks of it.
            if (mIsPlaceholder && !mDestroyed && Engine.CanAdd(type)) return Engine.AddComponent(this, type);
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in mComponents)
                if (!c.mDestroyed && c is T t) found.Add(t);
            return found.ToArray();
        }

        // Finds an active object by name.
        public static GameObject Find(string name)
        {
            // Each object's own name is compared with the whole string, so a name containing '/'
            // matches only an object named exactly that, unlike Unity, which reads such a name as
            // a path down the hierarchy.
            foreach (GameObject go in Engine.FindLive(typeof(GameObject)))
                if (go.name == name) return go;
            return null;
        }

        // The engine swaps the Transform for a RectTransform when a RectTransform is asked for.
        internal void UseRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform) return;
            RectTransform rt = new RectTransform();
            rt.mGameObject = this;
            rt.CopyFrom(old);
            rt.mParent = old.mParent;
            if ((object)old.mParent != null) old.mParent.mChildren[old.mParent.mChildren.IndexOf(old)] = rt;
            foreach (Transform child in old.mChildren) { rt.mChildren.Add(child); child.mParent = rt; }
            old.mChildren.Clear();
            mComponents[0] = rt;
            int i = Engine.components.IndexOf(old);
            if (i >= 0) Engine.components[i] = rt; else Engine.components.Add(rt);
            old.mDestroyed = true;
        }
    }
}
