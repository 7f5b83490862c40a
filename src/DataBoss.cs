/// <summary>
/// Saved state of one boss.
/// </summary>
[System.Serializable]
public class DataBoss
{
	public int defId;
	public int numTimesDefeated;

	public DataBoss()
	{
	}

	public void Init(int defId)
	{
		this.defId = defId;
		numTimesDefeated = 0;
	}

	public DefBoss bossDef
	{
		get { return Singleton<DefDataManager>.Instance.GetBossDef(defId); }
	}
}
