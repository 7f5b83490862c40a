using System;
using System.Collections;
using UnityEngine;

public static class MonoExtensions
{
	// Calls the action on a later frame: the next one, or after delaySeconds.
	public static void CallActionDelayed(this MonoBehaviour mono, Action action, float delaySeconds = 0f)
	{
		mono.StartCoroutine(CallActionDelayedCoroutine(action, delaySeconds));
	}

	private static IEnumerator CallActionDelayedCoroutine(Action action, float delaySeconds)
	{
		if (delaySeconds > 0f)
		{
			yield return new WaitForSeconds(delaySeconds);
		}
		else
		{
			yield return null;
		}
		action();
	}
}
