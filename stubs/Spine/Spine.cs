// Stand-in for the Spine runtime (skeleton animation state, skeleton, skins, slot attachments). There is
// no skeleton data: any skin, slot and animation name is taken, and every animation lasts ANIMATION_DURATION.
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class Animation
    {
        public const float ANIMATION_DURATION = 1f;

        public Animation(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public float Duration { get { return ANIMATION_DURATION; } }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
    }

    /// <summary>
    /// Made without arguments, unlike Spine's AnimationState, which takes AnimationStateData.
    /// </summary>
    public class AnimationState
    {
        private readonly List<TrackEntry> mTracks = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < mTracks.Count ? mTracks[trackIndex] : null;
        }

        // Plays the animation now on the track.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // The entry replaces the track's old one at once, with no mixing and no Start,
            // Interrupt or End events, which Spine's AnimationState raises; only Complete exists
            // here.
            var entry = new TrackEntry { Animation = new Animation(animationName), Loop = loop };
            while (mTracks.Count <= trackIndex)
            {
                mTracks.Add(null);
            }
            mTracks[trackIndex] = entry;
            return entry;
        }

        // Advances every track: Complete at the end of a non-looping entry and at the end of each loop.
        public void Update(float delta)
        {
            for (int i = 0; i < mTracks.Count; ++i)
            {
                UpdateTrack(i, delta);
            }
        }

        private void UpdateTrack(int trackIndex, float delta)
        {
            TrackEntry entry = mTracks[trackIndex];
            if (entry == null)
            {
                return;
            }
            float duration = entry.Animation.Duration;
            float oldTime = entry.TrackTime;
            entry.TrackTime += delta;
            int completions;
            if (entry.Loop)
            {
                completions = (int)(entry.TrackTime / duration) - (int)(oldTime / duration);
            }
            else
            {
                completions = (oldTime < duration && entry.TrackTime >= duration) ? 1 : 0;
            }
            for (int i = 0; i < completions; ++i)
            {
                if (Complete != null)
                {
                    Complete(entry);
                }
                if (GetCurrent(trackIndex) != entry)
                {
                    return; // a handler set another animation
                }
            }
        }
    }

    public class Skin
    {
        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Attachment
    {
        public Attachment(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Slot
    {
        public Slot(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public Attachment Attachment { get; set; }
    }

    public class Skeleton
    {
        private readonly List<Slot> mSlots = new List<Slot>();

        public Skin Skin { get; private set; }

        public void SetSkin(string skinName)
        {
            Skin = new Skin(skinName);
        }

        public Slot FindSlot(string slotName)
        {
            return mSlots.Find(slot => slot.Name == slotName);
        }

        // Puts the slots back to the setup pose, which has no attachments (there is no skeleton data).
        public void SetSlotsToSetupPose()
        {
            foreach (Slot slot in mSlots)
            {
                slot.Attachment = null;
            }
        }

        public void SetAttachment(string slotName, string attachmentName)
        {
            Slot slot = FindSlot(slotName);
            if (slot == null)
            {
                slot = new Slot(slotName);
                mSlots.Add(slot);
            }
            slot.Attachment = attachmentName == null ? null : new Attachment(attachmentName);
        }
    }
}
