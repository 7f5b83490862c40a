/*
 * Shortcuts for reading or replacing single coordinates of a Transform's world or local position,
 * and for setting the same scale on all three axes. Each setter reads the current position, builds
 * a new Vector3 with one or two components replaced, and writes the whole vector back. This is
 * needed because Vector3 is a struct, so its fields can't be set through the property.
 */
using UnityEngine;

public static class TransformExtensions
{
	public static void SetPositionY(this Transform transform, float y)
	{
		Vector3 position = transform.position;
		transform.position = new Vector3(position.x, y, position.z);
	}

	public static void SetPositionXY(this Transform transform, float x, float y)
	{
		transform.position = new Vector3(x, y, transform.position.z);
	}

	public static void SetPositionZ(this Transform transform, float z)
	{
		Vector3 position = transform.position;
		transform.position = new Vector3(position.x, position.y, z);
	}

	public static float GetPositionX(this Transform transform)
	{
		return transform.position.x;
	}

	public static float GetPositionY(this Transform transform)
	{
		return transform.position.y;
	}

	public static void SetLocalPositionX(this Transform transform, float x)
	{
		Vector3 position = transform.localPosition;
		transform.localPosition = new Vector3(x, position.y, position.z);
	}

	public static void SetLocalPositionY(this Transform transform, float y)
	{
		Vector3 position = transform.localPosition;
		transform.localPosition = new Vector3(position.x, y, position.z);
	}

	public static float GetLocalPositionY(this Transform transform)
	{
		return transform.localPosition.y;
	}

	public static void SetScaleUniform(this Transform transform, float scale)
	{
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
