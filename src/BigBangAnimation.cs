using System;
using UnityEngine;

/// <summary>
/// The Big Bang played before a prestige reloads the scene: runs for a fixed time, hides itself and
/// then calls back.
/// </summary>
public class BigBangAnimation : MonoBehaviour
{
	private const float DURATION_S = 2f;

	private Action mOnComplete;
	private float mTimeLeftS;
	private bool mPlaying;

	public void StartAnimation(Action onComplete)
	{
		mOnComplete = onComplete;
		mTimeLeftS = DURATION_S;
		mPlaying = true;
	}

	private void Update()
	{
		if (!mPlaying)
			return;

		mTimeLeftS -= Time.deltaTime;
		if (mTimeLeftS <= 0f)
		{
			mPlaying = false;
			gameObject.SetActive(false);

			Action onComplete = mOnComplete;
			mOnComplete = null;
			if (onComplete != null)
				onComplete();
		}
	}
}
