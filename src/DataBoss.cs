/// <summary>
/// Saved state of one boss.
/// </summary>
[System.Serializable]
public class DataBoss
{
	public int defId;

	public DataBoss()
	{
	}

	public void Init(int defId)
	{
		this.defId = defId;
	}
}
