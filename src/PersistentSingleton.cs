using UnityEngine;

// A Singleton kept across scene loads; a second copy destroys itself.
public class PersistentSingleton<T> : Singleton<T> where T : MonoBehaviour
{
	public override void Awake()
	{
		// The first copy's Awake set s_Instance, so a live s_Instance other than this is the first copy.
		if (s_Instance != null && s_Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
}
