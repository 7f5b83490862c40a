using System;
using UnityEngine;

/// <summary>
/// Full-screen darkness that fades the game out before a Big Bang or a planet change; calls back
/// once the screen is dark.
/// </summary>
public class PrestigeDarknessOverlay : MonoBehaviour
{
	private const float FADE_DURATION_S = 0.5f;

	private Action mOnComplete;
	private float mFadeTimeS;
	private bool mFading;

	// 0 = clear, 1 = dark
	public float darkness { get; private set; }

	public void FadeOut(Action onComplete)
	{
		mOnComplete = onComplete;
		mFadeTimeS = 0f;
		mFading = true;
	}

	private void Update()
	{
		if (!mFading)
			return;

		mFadeTimeS += Time.deltaTime;
		darkness = Math.Min(1f, mFadeTimeS / FADE_DURATION_S);

		if (mFadeTimeS >= FADE_DURATION_S)
		{
			mFading = false;

			Action onComplete = mOnComplete;
			mOnComplete = null;
			if (onComplete != null)
				onComplete();
		}
	}
}
