/// <summary>
/// Definition of one planet: its regions, its unlock rule and the numbers its dirt layers are made
/// from (see PlanetTimeline / DirtLayerLogic).
/// </summary>
[System.Serializable]
public class DefPlanet : DefBase
{
    public DefPlanet() : base() { }

    public int defId { get; private set; }
    public bool startsUnlocked { get; private set; }
    public string hudIconSpriteName { get; private set; }
    public bool dropsMoonstones { get; private set; }
    public bool dropsMarsbars { get; private set; }

    public int numRegions { get; private set; }
    public int layersPerRegion { get; private set; }
    // Finishing this many regions unlocks the planet with the next defId.
    public int regionToUnlockNextPlanet { get; private set; }
    public float metersPerBlockRow { get; private set; }

    // Layer i: baseHp * hpGrowth^i, baseMoney * moneyGrowth^i, before the multipliers below.
    public double baseHp { get; private set; }
    public double hpGrowth { get; private set; }
    public double baseMoney { get; private set; }
    public double moneyGrowth { get; private set; }

    // Every obsidianEvery-th layer is obsidian; the k-th obsidian layer drops baseFossils * fossilsGrowth^k.
    public int obsidianEvery { get; private set; }
    public double obsidianHpMultiplier { get; private set; }
    public double obsidianMoneyMultiplier { get; private set; }
    public double baseFossils { get; private set; }
    public double fossilsGrowth { get; private set; }

    // The last layer of each region.
    public double finalLayerInRegionHpMultiplier { get; private set; }
    public double finalLayerInRegionMoneyMultiplier { get; private set; }

    // Dropped by the last diggable layer.
    public int numCoreSamples { get; private set; }

    /// <summary>
    /// All layers of all regions; the last one is the core sample layer.
    /// </summary>
    public int numDiggableLayers
    {
        get { return numRegions * layersPerRegion; }
    }

    public string planetName
    {
        get { return L.Get("PlanetName_{0}", defId); }
    }

    public DataPlanet planetData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetPlanetData(defId); }
    }
}
