/// <summary>
/// Saved purchase count of one cash store item.
/// </summary>
[System.Serializable]
public class DataCashStoreItem
{
	public int defId;
	public int numPurchased;

	public DataCashStoreItem()
	{
	}

	public void Init(int defId)
	{
		this.defId = defId;
		numPurchased = 0;
	}

	public DefCashStoreItem cashStoreItemDef
	{
		get { return Singleton<DefDataManager>.Instance.GetCashStoreItemDef(defId); }
	}
}
