/// <summary>
/// Definition of one digger upgrade: once its digger reaches requiredLevel it can be bought for
/// coins and multiplies that digger's damage.
/// </summary>
[System.Serializable]
public class DefDiggerUpgrade : DefBase
{
    public DefDiggerUpgrade() : base() { }

    public int defId { get; private set; }
    public int diggerDefId { get; private set; }
    public int requiredLevel { get; private set; }
    public double cost { get; private set; }
    public double dpsMultiplier { get; private set; }

    public DataDiggerUpgrade diggerUpgradeData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetDiggerUpgradeData(defId); }
    }
}
