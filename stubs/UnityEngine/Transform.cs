// Stand-in for the Unity engine's Transform and RectTransform (UnityEngine): plain positions and scales, no rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        Vector3 mLocalPosition;
        Vector3 mLocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }

        // World position = parent's world position + local position.
        public Vector3 position
        {
            // The parent's scale does not count here, unlike Unity: a child at local (1,0,0) under
            // a parent scaled by 2 at the origin is at (1,0,0), not (2,0,0).
            get { return (object)mParent == null ? mLocalPosition : mParent.position + mLocalPosition; }
            set { mLocalPosition = (object)mParent == null ? value : value - mParent.position; }
        }

        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

        public Transform root { get { Transform t = this; while ((object)t.mParent != null) t = t.mParent; return t; } }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent == mParent) return;
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if ((object)mParent != null) mParent.mChildren.Remove(this);
            mParent = parent;
            if ((object)parent != null) parent.mChildren.Add(this);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) Engine.Propagate(gameObject, !was, true);
        }

        /// <summary>
        /// Enumerates a copy of the child list, so children moved away during a foreach are still
        /// visited, unlike Unity, whose enumerator walks the live list.
        /// </summary>
        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

        internal virtual void CopyFrom(Transform other)
        {
            mLocalPosition = other.mLocalPosition;
            mLocalScale = other.mLocalScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        // The rectangle in local space, around the pivot.
        public Rect rect { get { Vector2 s = sizeDelta; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform rt) { sizeDelta = rt.sizeDelta; pivot = rt.pivot; }
        }
    }
}
