// Stand-in for the Spine runtime (skeleton animation state, skeleton, skins, slot attachments). There is
// no skeleton data: any skin, slot and animation name is taken, and every animation lasts ANIMATION_DURATION.
using System;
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
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        // Seconds after the previous entry started when this one starts (queued entries).
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public TrackEntry Next { get; internal set; }
    }

    public class AnimationState
    {
        private readonly List<TrackEntry> mTracks = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;

        // The current entry of each track (null where a track is empty).
        public IList<TrackEntry> Tracks { get { return mTracks.AsReadOnly(); } }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < mTracks.Count ? mTracks[trackIndex] : null;
        }

        // Plays the animation now, dropping what was queued on the track.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Animation = new Animation(animationName), TrackIndex = trackIndex, Loop = loop };
            while (mTracks.Count <= trackIndex)
            {
                mTracks.Add(null);
            }
            mTracks[trackIndex] = entry;
            return entry;
        }

        // Queues the animation after the last entry of the track; delay <= 0 starts it when that entry
        // ends (a looping one: at the end of its current loop), plus delay.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                return SetAnimation(trackIndex, animationName, loop);
            }
            while (last.Next != null)
            {
                last = last.Next;
            }
            if (delay <= 0f)
            {
                float duration = last.Animation.Duration;
                delay += last.Loop ? duration * (1 + (int)(last.TrackTime / duration)) : Math.Max(duration, last.TrackTime);
            }
            var entry = new TrackEntry { Animation = new Animation(animationName), TrackIndex = trackIndex, Loop = loop, Delay = delay };
            last.Next = entry;
            return entry;
        }

        public void ClearTracks()
        {
            mTracks.Clear();
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < mTracks.Count)
            {
                mTracks[trackIndex] = null;
            }
        }

        // Advances every track: Complete at the end of a non-looping entry and at the end of each loop,
        // then the queued entry takes over once its delay has passed.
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
            TrackEntry next = entry.Next;
            if (next != null && entry.TrackTime >= next.Delay)
            {
                mTracks[trackIndex] = next;
                UpdateTrack(trackIndex, entry.TrackTime - next.Delay);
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

        // The slots that attachments were set on.
        public IList<Slot> Slots { get { return mSlots.AsReadOnly(); } }

        public void SetSkin(string skinName)
        {
            if (skinName == null)
            {
                throw new ArgumentNullException("skinName");
            }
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
            if (slotName == null)
            {
                throw new ArgumentNullException("slotName");
            }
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
