/// <summary>
/// Definition of one ad reward: after numAdsRequired rewarded ads the reward can be claimed. The
/// rewards are earned in defId order.
/// </summary>
[System.Serializable]
public class DefAdReward : DefBase
{
    public DefAdReward() : base() { }

    public int defId { get; private set; }
    public bool startsUnlocked { get; private set; }
    public int numAdsRequired { get; private set; }

    // What a claim gives.
    public int numDiamonds { get; private set; }
    public int numMoonstones { get; private set; }
    public int numMarsbars { get; private set; }

    // Diamonds per ad still missing, to skip the rest of the ads.
    public int skipDiamondCostPerAd { get; private set; }

    public DataAdReward adRewardData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetAdRewardData(defId); }
    }
}
