using TMPro;
using UnityEngine;

/// <summary>
/// A tap's damage shown where the tap landed; it rises for a second and then goes back to the
/// pool. Critical hits are shown bigger.
/// </summary>
public class DamageNumber : MonoBehaviour
{
	private const float LIFETIME_S = 1f;
	private const float RISE_SPEED = 60f;
	private const float CRIT_SCALE = 1.5f;

	public TextMeshPro label;

	private float mTimeLeftS;
	private bool mShowing;    // false on the prefab itself, which is never Init'd

	public void Init(double damage, float x, float y, bool crit)
	{
		label.text = crit ? damage.SpecialFormat() + "!" : damage.SpecialFormat();
		transform.SetPositionXY(x, y);
		transform.SetScaleUniform(crit ? CRIT_SCALE : 1f);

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
