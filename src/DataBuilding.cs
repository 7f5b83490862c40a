using System;

/// <summary>
/// Saved state of one building: its level and when the level now being built was started (UTC).
/// </summary>
[Serializable]
public class DataBuilding
{
	public int defId;
	public int level;
	public DateTime timeBuildStarted;

	public DataBuilding()
	{
	}

	public void Init(int defId)
	{
		this.defId = defId;
		level = 0;
		timeBuildStarted = DateTime.UtcNow;
	}
}
