using System;
using UnityEngine;

/// <summary>
/// The Big Bang played before a prestige reloads the scene: runs for a fixed time, hides itself and
/// then calls back.
/// </summary>
public class BigBangAnimation : MonoBehaviour
{
	private const float DURATION_S = 2f;

	public void StartAnimation(Action onComplete)
	{
		this.CallActionDelayed(() => {
			gameObject.SetActive(false);
			if (onComplete != null)
				onComplete();
		}, DURATION_S);
	}
}
