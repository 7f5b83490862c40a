using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps spawned copies of prefabs (damage and money numbers) for reuse: a recycled copy is
/// deactivated and handed out again by the next Spawn of the same prefab. One lives in the game
/// scene (ClickGame creates it from objectPoolPrefab).
/// </summary>
public class ObjectPool : MonoBehaviour
{
	private static ObjectPool s_Instance;

	private Dictionary<Component, Stack<Component>> mPooledByPrefab = new Dictionary<Component, Stack<Component>>();
	private Dictionary<Component, Component> mPrefabBySpawned = new Dictionary<Component, Component>();

	public static ObjectPool instance
	{
		get { return s_Instance; }
	}

	private void Awake()
	{
		s_Instance = this;
	}

	private void OnDestroy()
	{
		if (s_Instance == this)
			s_Instance = null;
	}

	public T Spawn<T>(T prefab, Transform parent) where T : Component
	{
		T obj = null;

		Stack<Component> pooled;
		if (mPooledByPrefab.TryGetValue(prefab, out pooled))
		{
			// Copies destroyed with their parent are skipped.
			while (obj == null && pooled.Count > 0)
			{
				obj = pooled.Pop() as T;
			}
		}

		if (obj == null)
		{
			obj = Object.Instantiate<T>(prefab, parent);
			mPrefabBySpawned[obj] = prefab;
		}
		else
		{
			obj.transform.SetParent(parent, false);
		}

		obj.gameObject.SetActive(true);
		return obj;
	}

	/// <summary>
	/// Puts a spawned copy back; anything not spawned by the pool is destroyed.
	/// </summary>
	public void Recycle(Component obj)
	{
		Component prefab;
		if (!mPrefabBySpawned.TryGetValue(obj, out prefab))
		{
			Object.Destroy(obj.gameObject);
			return;
		}

		obj.gameObject.SetActive(false);

		Stack<Component> pooled;
		if (!mPooledByPrefab.TryGetValue(prefab, out pooled))
		{
			pooled = new Stack<Component>();
			mPooledByPrefab[prefab] = pooled;
		}
		pooled.Push(obj);
	}
}
