using System;
using UnityEngine;

/// <summary>
/// Full-screen darkness that fades the game out before a Big Bang or a planet change; calls back
/// once the screen is dark.
/// </summary>
public class PrestigeDarknessOverlay : MonoBehaviour
{
	private const float FADE_DURATION_S = 0.5f;

	public void FadeOut(Action onComplete)
	{
		this.CallActionDelayed(onComplete, FADE_DURATION_S);
	}
}
