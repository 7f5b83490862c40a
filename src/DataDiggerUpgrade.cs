/// <summary>
/// Saved state of one digger upgrade; a Big Bang takes it away again.
/// </summary>
[System.Serializable]
public class DataDiggerUpgrade
{
	public int defId;
	public bool purchased;

	public DataDiggerUpgrade()
	{
	}

	public void Init(int defId)
	{
		this.defId = defId;
		purchased = false;
	}

	public void Prestige()
	{
		purchased = false;
	}
}
