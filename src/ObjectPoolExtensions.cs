using UnityEngine;

/// <summary>
/// prefab.Spawn(parent) / obj.Recycle(): through the scene's ObjectPool, or plain
/// Instantiate / Destroy when there is none.
/// </summary>
public static class ObjectPoolExtensions
{
	public static T Spawn<T>(this T prefab, Transform parent) where T : Component
	{
		if (ObjectPool.instance != null)
		{
			return ObjectPool.instance.Spawn(prefab, parent);
		}

		T obj = Object.Instantiate<T>(prefab, parent);
		obj.gameObject.SetActive(true);
		return obj;
	}

	public static void Recycle(this Component obj)
	{
		if (ObjectPool.instance != null)
		{
			ObjectPool.instance.Recycle(obj);
		}
		else
		{
			Object.Destroy(obj.gameObject);
		}
	}
}
