using TMPro;
using UnityEngine;

/// <summary>
/// Coins just collected ("+12"), shown where the drop was picked up; it rises for a second and then
/// goes back to the pool.
/// </summary>
public class MoneyNumber : MonoBehaviour
{
	private const float LIFETIME_S = 1f;
	private const float RISE_SPEED = 40f;

	public TextMeshPro label;

	private float mTimeLeftS;
	private bool mShowing;    // false on the prefab itself, which is never Init'd

	public void Init(double money, float x, float y)
	{
		label.text = "+" + money.SpecialFormat();
		transform.SetPositionXY(x, y);

		mTimeLeftS = LIFETIME_S;
		mShowing = true;
	}

	private void Update()
	{
		if (!mShowing)
			return;

		transform.SetPositionY(transform.position.y + RISE_SPEED * Time.deltaTime);

		mTimeLeftS -= Time.deltaTime;
		if (mTimeLeftS <= 0f)
		{
			mShowing = false;
			this.Recycle();
		}
	}
}
