using UnityEngine;

// Base for the game's managers: one live T, found in the scene or created on first use.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T s_Instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares == null (Unity semantics), so it is looked up again.
			if (s_Instance == null)
			{
				s_Instance = UnityEngine.Object.FindObjectOfType<T>();
				if (s_Instance == null)
				{
					s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return s_Instance;
		}
	}

	public static bool exists
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = UnityEngine.Object.FindObjectOfType<T>();
			}
			return s_Instance != null;
		}
	}

	public virtual void Awake()
	{
		s_Instance = this as T;
	}
}
