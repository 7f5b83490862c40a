/// <summary>
/// Saved state of one digger. A Big Bang sets it back to its starting state.
/// </summary>
[System.Serializable]
public class DataDigger
{
	public int defId;
	public bool unlocked;
	public int level;

	public DataDigger()
	{
	}

	public void Init(int defId, bool isUnlocked)
	{
		this.defId = defId;
		this.unlocked = isUnlocked;
		level = 0;
	}

	public void Prestige()
	{
		unlocked = diggerDef.startsUnlocked;
		level = 0;
	}

	/// <summary>
	/// level * the def's dps per level; the player's multipliers are applied by the caller.
	/// </summary>
	public double currentDpsNoMultipliers
	{
		get { return level * diggerDef.baseDps; }
	}

	public DefDigger diggerDef
	{
		get { return Singleton<DefDataManager>.Instance.GetDiggerDef(defId); }
	}
}
