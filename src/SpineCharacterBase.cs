using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Base of the Spine characters (Hero, HeroForDetailsPopup, DiggerForDetailsPopup): a table of
/// animations registered with AddAnimation (loop flag and follow-up), and playing them on track 0
/// of the SkeletonAnimation on the same object.
/// </summary>
public class SpineCharacterBase : MonoBehaviour
{
	private class AnimationInfo
	{
		public bool loop;
		public string nextAnimName;
	}

	protected SkeletonAnimation mSkeletonAnimation;
	protected string mCurAnimName = string.Empty;

	private Dictionary<string, AnimationInfo> mAnimations = new Dictionary<string, AnimationInfo>();

	protected virtual void Awake()
	{
		mSkeletonAnimation = GetComponent<SkeletonAnimation>();
		if (mSkeletonAnimation == null)
		{
			mSkeletonAnimation = gameObject.AddComponent<SkeletonAnimation>();
		}
	}

	/// <summary>
	/// Registers an animation. A non-looping one with a nextAnimName plays that one when it ends.
	/// </summary>
	protected void AddAnimation(string animName, bool loop, string nextAnimName)
	{
		mAnimations[animName] = new AnimationInfo { loop = loop, nextAnimName = nextAnimName };
	}

	/// <summary>
	/// Plays the animation from its start. When it is already the current one, it only restarts
	/// if forceRestart is set.
	/// </summary>
	public void PlayAnimation(string animName, bool forceRestart)
	{
		if (!forceRestart && mCurAnimName == animName)
			return;

		mCurAnimName = animName;
		mSkeletonAnimation.state.SetAnimation(0, animName, IsLooping(animName));
	}

	/// <summary>
	/// Plays the current animation again from its start. setToSetupPose puts the slots back to
	/// the skeleton's setup pose first (needed after a skin change; it clears the attachments, so
	/// callers set the pickaxe again afterwards).
	/// </summary>
	protected void RestartAnimation(bool setToSetupPose)
	{
		if (setToSetupPose)
		{
			mSkeletonAnimation.skeleton.SetSlotsToSetupPose();
		}

		if (!string.IsNullOrEmpty(mCurAnimName))
		{
			mSkeletonAnimation.state.SetAnimation(0, mCurAnimName, IsLooping(mCurAnimName));
		}
	}

	/// <summary>
	/// Subscribed by the subclasses to the animation state's Complete event: a finished
	/// non-looping animation hands over to its follow-up.
	/// </summary>
	protected virtual void AnimationCompleteCB(TrackEntry trackEntry)
	{
		string animName = trackEntry.Animation.Name;
		if (animName != mCurAnimName)
			return;

		AnimationInfo info;
		if (mAnimations.TryGetValue(animName, out info) && !info.loop && !string.IsNullOrEmpty(info.nextAnimName))
		{
			PlayAnimation(info.nextAnimName, true);
		}
	}

	// Draw order (lower characters in front of higher ones); nothing in the game reads one.
	public void UpdateSortingOrder()
	{
	}

	private bool IsLooping(string animName)
	{
		AnimationInfo info;
		return mAnimations.TryGetValue(animName, out info) && info.loop;
	}
}
