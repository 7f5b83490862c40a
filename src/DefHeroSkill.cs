/// <summary>
/// Definition of one hero skill: each level adds amountPerLevel to a player stat.
/// </summary>
[System.Serializable]
public class DefHeroSkill : DefBase
{
    public DefHeroSkill() : base() { }

    public int defId { get; private set; }
    public int startLevel { get; private set; }
    public int maxLevel { get; private set; }
    public int playerStatTypeDefId { get; private set; }
    public double amountPerLevel { get; private set; }

    public DataHeroSkill heroSkillData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetHeroSkillData(defId); }
    }
}
