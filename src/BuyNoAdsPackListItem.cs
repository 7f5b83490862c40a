/// <summary>
/// One-time real-money row for the no ads pack.
/// </summary>
public class BuyNoAdsPackListItem : BuyIapPackListItem
{
	protected override DefCashStoreItem GetCashStoreItemDef()
	{
		return Singleton<DefDataManager>.Instance.GetCashStoreItemDef((int)CashStoreItemType.NO_ADS_PACK);
	}

	protected override bool IsPackPurchased()
	{
		return Singleton<PlayerDataManager>.Instance.noAdsPackPurchased;
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (no ads pack)");
	}
}
