/// <summary>
/// Saved state of one artifact; unlockOrder sorts the unlocked ones in the order they were bought.
/// </summary>
[System.Serializable]
public class DataArtifact
{
	public int defId;
	public bool unlocked;
	public int unlockOrder;

	public DataArtifact()
	{
	}

	public void Init(int defId)
	{
		this.defId = defId;
		unlocked = false;
		unlockOrder = -1;
	}

	public DefArtifact artifactDef
	{
		get { return Singleton<DefDataManager>.Instance.GetArtifactDef(defId); }
	}
}
