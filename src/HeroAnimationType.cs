/// <summary>
/// Display purposes only.
/// </summary>
public class HeroAnimationType
{
    /// <summary>
    /// Hero uses these same names as literals, so editing them here does not reach it.
    /// </summary>
    public const string Dig = "dig";
    public const string Idle = "idle";
    public const string Sleep = "sleep";
}
