/// <summary>
/// Saved state of one special ad offer.
/// </summary>
[System.Serializable]
public class DataAdOffer
{
	public int defId;

	public DataAdOffer()
	{
	}

	public void Init(int defId)
	{
		this.defId = defId;
	}
}
