/// <summary>
/// Saved state of the hero; a Big Bang puts him back to his starting level.
/// </summary>
[System.Serializable]
public class DataHero
{
	public int defId;
	public bool unlocked;
	public int level;

	public DataHero()
	{
	}

	public void Init(int defId, bool isUnlocked, int level)
	{
		this.defId = defId;
		this.unlocked = isUnlocked;
		this.level = level;
	}

	public void Prestige()
	{
		DefHero heroDef = this.heroDef;
		unlocked = heroDef.startsUnlocked;
		level = heroDef.startLevel;
	}

	public DefHero heroDef
	{
		get { return Singleton<DefDataManager>.Instance.GetHeroDef(defId); }
	}
}
