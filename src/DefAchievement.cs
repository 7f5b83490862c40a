/// <summary>
/// Definition of one achievement: reach targetValue of a game stat to earn numDiamonds.
/// </summary>
[System.Serializable]
public class DefAchievement : DefBase
{
    public DefAchievement() : base() { }

    public int defId { get; private set; }
    public int gameStatTypeDefId { get; private set; }
    public double targetValue { get; private set; }
    public int numDiamonds { get; private set; }

    public DataAchievement achievementData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetAchievementData(defId); }
    }
}
