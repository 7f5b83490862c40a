/// <summary>
/// One-time real-money row for the starter pack.
/// </summary>
public class BuyStarterPackListItem : BuyIapPackListItem
{
	protected override DefCashStoreItem GetCashStoreItemDef()
	{
		return Singleton<DefDataManager>.Instance.GetCashStoreItemDef((int)CashStoreItemType.STARTER_PACK);
	}

	protected override bool IsPackPurchased()
	{
		return Singleton<PlayerDataManager>.Instance.starterPackPurchased;
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (starter pack)");
	}
}
