/// <summary>
/// Definition of one achievement.
/// </summary>
[System.Serializable]
public class DefAchievement : DefBase
{
    public DefAchievement() : base() { }

    public int defId { get; private set; }
}
