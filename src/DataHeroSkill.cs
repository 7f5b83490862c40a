/// <summary>
/// Saved level of one hero skill; a Big Bang puts it back to its starting level.
/// </summary>
[System.Serializable]
public class DataHeroSkill
{
	public int defId;
	public int level;

	public DataHeroSkill()
	{
	}

	public void Init(int defId, int level)
	{
		this.defId = defId;
		this.level = level;
	}

	public void Prestige()
	{
		level = heroSkillDef.startLevel;
	}

	public DefHeroSkill heroSkillDef
	{
		get { return Singleton<DefDataManager>.Instance.GetHeroSkillDef(defId); }
	}
}
