/// <summary>
/// Saved state of one achievement.
/// </summary>
[System.Serializable]
public class DataAchievement
{
	public int defId;
	public bool completed;
	public bool rewardClaimed;

	public DataAchievement()
	{
	}

	public void Init(int defId, bool completed, bool rewardClaimed)
	{
		this.defId = defId;
		this.completed = completed;
		this.rewardClaimed = rewardClaimed;
	}
}
