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

	public T Spawn<T>(T prefab, Transform parent) where T : Component
	{
		T obj;

		Stack<Component> pooled;
		if (mPooledByPrefab.TryGetValue(prefab, out pooled) && pooled.Count > 0)
		{
			obj = (T)pooled.Pop();
			obj.transform.SetParent(parent, false);
		}
		else
		{
			obj = Object.Instantiate<T>(prefab, parent);
			mPrefabBySpawned[obj] = prefab;
		}

		obj.gameObject.SetActive(true);
		return obj;
	}

	/// <summary>
	/// Puts a spawned copy back.
	/// </summary>
	public void Recycle(Component obj)
	{
		obj.gameObject.SetActive(false);

		Component prefab = mPrefabBySpawned[obj];
		Stack<Component> pooled;
		if (!mPooledByPrefab.TryGetValue(prefab, out pooled))
		{
			pooled = new Stack<Component>();
			mPooledByPrefab[prefab] = pooled;
		}
		pooled.Push(obj);
	}
}
