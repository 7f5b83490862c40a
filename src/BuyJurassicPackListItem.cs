/// <summary>
/// One-time real-money row for the jurassic pack.
/// </summary>
public class BuyJurassicPackListItem : BuyIapPackListItem
{
	protected override DefCashStoreItem GetCashStoreItemDef()
	{
		return Singleton<IapManager>.Instance.jurassicPackCashStoreItemDef;
	}

	protected override bool IsPackPurchased()
	{
		return Singleton<PlayerDataManager>.Instance.jurassicPackPurchased;
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (jurassic pack)");
	}
}
