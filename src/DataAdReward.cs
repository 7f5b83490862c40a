/// <summary>
/// Saved progress of one ad reward. Only the first unlocked, unfinished reward collects watched
/// ads; once it has enough it is availableToClaim (and stays so after the claim).
/// </summary>
[System.Serializable]
public class DataAdReward
{
	public int defId;
	public bool unlocked;
	public int numAdsWatched;
	public bool claimed;

	public DataAdReward()
	{
	}

	public void Init(int defId, bool unlocked)
	{
		this.defId = defId;
		this.unlocked = unlocked;
		numAdsWatched = 0;
		claimed = false;
	}

	/// <summary>
	/// Read from the watched count on each call, so adding ads makes it true at once.
	/// </summary>
	public bool availableToClaim
	{
		get { return numAdsWatched >= adRewardDef.numAdsRequired; }
	}

	public DefAdReward adRewardDef
	{
		get { return Singleton<DefDataManager>.Instance.GetAdRewardDef(defId); }
	}
}
