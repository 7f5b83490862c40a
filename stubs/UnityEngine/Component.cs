// Stand-in for the Unity engine's Component and Behaviour base classes (UnityEngine).
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mAwoken, mStarted, mEnableCalled, mFinished;
        internal MethodInfo mUpdate;

        public GameObject gameObject { get { return mGameObject; } }

        public Transform transform { get { return (object)mGameObject == null ? null : mGameObject.transform; } }

        public override string name
        {
            // Without a GameObject the name is empty; in Unity every component has a GameObject.
            get { return (object)mGameObject == null ? "" : mGameObject.name; }
            set { if ((object)mGameObject != null) mGameObject.name = value; }
        }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (mDestroyed || !mAwoken || !mGameObject.activeInHierarchy) return;
                if (value) Engine.Activate(this);
                else if (mEnableCalled) { mEnableCalled = false; Engine.Send(this, "OnDisable"); }
            }
        }

        public bool isActiveAndEnabled { get { return mEnabled && !mDestroyed && mGameObject.activeInHierarchy; } }
    }
}
