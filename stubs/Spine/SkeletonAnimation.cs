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
        [SerializeField] private string mAnimationName;
        public bool loop;
        public float timeScale = 1f;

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

        // The animation on track 0; setting it plays that animation (with `loop`).
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                mAnimationName = value;
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        private void Awake()
        {
            // A copy starts with its own state and skeleton, playing the animation it was given.
            mState = new Spine.AnimationState();
            mSkeleton = new Skeleton();
            if (!string.IsNullOrEmpty(mAnimationName))
            {
                mState.SetAnimation(0, mAnimationName, loop);
            }
        }

        private void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }
}
