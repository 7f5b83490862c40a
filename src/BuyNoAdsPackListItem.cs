/// <summary>
/// One-time real-money row for the no ads pack.
/// </summary>
public class BuyNoAdsPackListItem : BuyIapPackListItem
{
	protected override CashStoreItemType cashStoreItemType
	{
		get { return CashStoreItemType.NO_ADS_PACK; }
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (no ads pack)");
	}
}
