/// <summary>
/// A tap's damage shown where the tap landed. Critical hits are shown bigger.
/// </summary>
public class DamageNumber : RisingNumber
{
	private const float RISE_SPEED = 60f;
	private const float CRIT_SCALE = 1.5f;

	protected override float riseSpeed { get { return RISE_SPEED; } }

	public void Init(double damage, float x, float y, bool crit)
	{
		Show(crit ? damage.SpecialFormat() + "!" : damage.SpecialFormat(), x, y);
		transform.SetScaleUniform(crit ? CRIT_SCALE : 1f);
	}
}
