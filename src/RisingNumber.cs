using TMPro;
using UnityEngine;

/// <summary>
/// A number shown where something happened; it rises for a second and then goes back to the pool.
/// </summary>
public abstract class RisingNumber : MonoBehaviour
{
	private const float LIFETIME_S = 1f;

	public TextMeshPro label;

	private float mTimeLeftS;
	private bool mShowing;    // false on the prefab itself, which is never Init'd

	protected abstract float riseSpeed { get; }

	protected void Show(string text, float x, float y)
	{
		label.text = text;
		transform.SetPositionXY(x, y);

		mTimeLeftS = LIFETIME_S;
		mShowing = true;
	}

	private void Update()
	{
		if (!mShowing)
			return;

		transform.SetPositionY(transform.position.y + riseSpeed * Time.deltaTime);

		mTimeLeftS -= Time.deltaTime;
		if (mTimeLeftS <= 0f)
		{
			mShowing = false;
			this.Recycle();
		}
	}
}
