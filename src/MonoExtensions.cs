using System;
using System.Collections;
using UnityEngine;

public static class MonoExtensions
{
	// Calls the action on the next frame.
	public static void CallActionDelayed(this MonoBehaviour mono, Action action)
	{
		mono.StartCoroutine(CallActionNextFrame(action));
	}

	private static IEnumerator CallActionNextFrame(Action action)
	{
		yield return null;
		action();
	}
}
