/// <summary>
/// Definition of the hero who taps: his click damage per level.
/// </summary>
[System.Serializable]
public class DefHero : DefBase
{
    public DefHero() : base() { }

    public int defId { get; private set; }
    public bool startsUnlocked { get; private set; }
    public int startLevel { get; private set; }
    // Click damage per level, before multipliers.
    public double baseClickDamage { get; private set; }

    public DataHero heroData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetHeroData(defId); }
    }
}
