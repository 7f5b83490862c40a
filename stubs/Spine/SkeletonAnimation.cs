// Stand-in for the Spine Unity runtime (SkeletonAnimation and the [SpineSlot] inspector attribute):
// the component owns an AnimationState and a Skeleton and advances the animations each frame.
using System;
using UnityEngine;

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSlot : Attribute
    {
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        [NonSerialized] private Spine.AnimationState mState;
        [NonSerialized] private Skeleton mSkeleton;

        public Spine.AnimationState state
        {
            get
            {
                if (mState == null)
                {
                    mState = new Spine.AnimationState();
                }
                return mState;
            }
        }

        public Skeleton skeleton
        {
            get
            {
                if (mSkeleton == null)
                {
                    mSkeleton = new Skeleton();
                }
                return mSkeleton;
            }
        }

        private void Awake()
        {
            // A copy starts with its own state and skeleton.
            mState = new Spine.AnimationState();
            mSkeleton = new Skeleton();
        }

        private void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
