/// <summary>
/// Coins just collected ("+12"), shown where the drop was picked up.
/// </summary>
public class MoneyNumber : RisingNumber
{
	private const float RISE_SPEED = 40f;

	protected override float riseSpeed { get { return RISE_SPEED; } }

	public void Init(double money, float x, float y)
	{
		Show("+" + money.SpecialFormat(), x, y);
	}
}
