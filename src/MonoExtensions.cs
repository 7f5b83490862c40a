using System;
using System.Collections;
using UnityEngine;

public static class MonoExtensions
{
	// Calls the action after delaySeconds of game time, or on the next frame.
	public static void CallActionDelayed(this MonoBehaviour mono, Action action, float delaySeconds = 0f)
	{
		mono.StartCoroutine(CallActionAfter(action, delaySeconds));
	}

	private static IEnumerator CallActionAfter(Action action, float delaySeconds)
	{
		if (delaySeconds > 0f)
			yield return new WaitForSeconds(delaySeconds);
		else
			yield return null;
		action();
	}
}
