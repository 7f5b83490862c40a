using UnityEngine;

// A Singleton kept across scene loads; a second copy destroys itself.
public class PersistentSingleton<T> : Singleton<T> where T : MonoBehaviour
{
	public override void Awake()
	{
		if (OtherLiveInstance() != null)
		{
			Destroy(gameObject);
			return;
		}
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	private T OtherLiveInstance()
	{
		if (s_Instance != null && s_Instance != this)
		{
			return s_Instance;
		}
		foreach (T other in UnityEngine.Object.FindObjectsOfType<T>())
		{
			if (other != null && other != this)
			{
				return other;
			}
		}
		return null;
	}
}
