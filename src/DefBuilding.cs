/// <summary>
/// Definition of one building: it builds its next level over time (or at once for diamonds), and
/// each level adds amountPerLevel to a player stat. Buildings survive a Big Bang.
/// </summary>
[System.Serializable]
public class DefBuilding : DefBase
{
    public DefBuilding() : base() { }

    public int defId { get; private set; }
    public string iconName { get; private set; }
    public int maxLevel { get; private set; }
    // Build time of the level after level L: baseBuildTimeHours * buildTimeGrowth^L.
    public double baseBuildTimeHours { get; private set; }
    public double buildTimeGrowth { get; private set; }
    // Diamonds per hour of build time left, to finish at once.
    public int skipDiamondCostPerHour { get; private set; }
    public int playerStatTypeDefId { get; private set; }
    public double amountPerLevel { get; private set; }

    public string name
    {
        get { return L.Get("BuildingName_{0}", defId); }
    }

    public string description
    {
        get { return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", amountPerLevel.ToString("0.##")); }
    }

    public DataBuilding buildingData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetBuildingData(defId); }
    }
}
