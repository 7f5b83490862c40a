using System.Globalization;

/// <summary>
/// Definition of one real-money store item: a diamond pack, a permanent player stat mod, a time
/// warp or a pack. Rows are only ever appended (saves index their data by defId).
/// </summary>
[System.Serializable]
public class DefCashStoreItem : DefBase
{
    public DefCashStoreItem() : base() { }

    public int defId { get; private set; }
    // The app store's product id.
    public string itemId { get; private set; }
    public string analyticsName { get; private set; }
    public string iconName { get; private set; }
    public double priceUsd { get; private set; }
    public int discountPercent { get; private set; }

    public bool isDiamondPack { get; private set; }
    public bool isPlayerStatMod { get; private set; }
    public bool isTimeWarp { get; private set; }

    // Contents (0 / -1 for none).
    public int numDiamonds { get; private set; }
    public int numRubies { get; private set; }
    public int numMoonstones { get; private set; }
    public int numMarsbars { get; private set; }
    public double numFossils { get; private set; }
    public int heroSkinDefId { get; private set; }
    public int heroPickaxeDefId { get; private set; }
    public int playerStatTypeDefId { get; private set; }
    public double amount { get; private set; }
    // A time warp pays this many hours of coins at once.
    public double timeWarpHours { get; private set; }

    public string name
    {
        get { return L.Get("CashStoreItemName_{0}", defId); }
    }

    public string description
    {
        get { return L.Get("CashStoreItemDesc_{0}", defId); }
    }

    /// <summary>
    /// The price as the store shows it, e.g. "$4.99".
    /// </summary>
    public string localizedPrice
    {
        get { return "$" + priceUsd.ToString("0.00", CultureInfo.InvariantCulture); }
    }

    public DataCashStoreItem cashStoreItemData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetCashStoreItemData(defId); }
    }
}
