using UnityEngine;

/// <summary>
/// prefab.Spawn(parent) / obj.Recycle() through the game scene's ObjectPool.
/// </summary>
public static class ObjectPoolExtensions
{
	public static T Spawn<T>(this T prefab, Transform parent) where T : Component
	{
		return ObjectPool.instance.Spawn(prefab, parent);
	}

	public static void Recycle(this Component obj)
	{
		ObjectPool.instance.Recycle(obj);
	}
}
