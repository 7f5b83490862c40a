/// <summary>
/// Display purposes only.
/// </summary>
public class EarthwormAnimationType
{
	/// <summary>
	/// Compile-time string constants holding the worm's animation names.
	/// </summary>
	public const string Appear = "appear";
	public const string Disappear = "disappear";
	public const string Idle = "idle";
}
