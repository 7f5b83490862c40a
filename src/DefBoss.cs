/// <summary>
/// Definition of one boss: a timed hunt that pays rubies when won.
/// </summary>
[System.Serializable]
public class DefBoss : DefBase
{
    public DefBoss() : base() { }

    public int defId { get; private set; }
    public double durationHours { get; private set; }
    public int numRubies { get; private set; }

    public DataBoss bossData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetBossData(defId); }
    }
}
