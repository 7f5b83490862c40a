/// <summary>
/// Saved progress on one planet. A Big Bang resets the run (layer, completion) and keeps the
/// unlock, the completion count and the player's best.
/// </summary>
[System.Serializable]
public class DataPlanet
{
	public int defId;
	public bool isUnlocked;
	public int curLayerId;
	public bool currentlyComplete;
	public int numTimesCompleted;
	// 0..100
	public int furthestPercentComplete;
	public bool showYourBest;

	public DataPlanet()
	{
	}

	public void Init(int defId, bool isUnlocked)
	{
		this.defId = defId;
		this.isUnlocked = isUnlocked;
		curLayerId = 0;
		currentlyComplete = false;
		numTimesCompleted = 0;
		furthestPercentComplete = 0;
		showYourBest = false;
	}

	public void Prestige()
	{
		curLayerId = 0;
		currentlyComplete = false;
		// From the first Big Bang on, a planet that has been dug shows the player's best.
		if (furthestPercentComplete > 0)
			showYourBest = true;
	}

	public DefPlanet planetDef
	{
		get { return Singleton<DefDataManager>.Instance.GetPlanetDef(defId); }
	}
}
