/// <summary>
/// One-time real-money row for the starter pack.
/// </summary>
public class BuyStarterPackListItem : BuyIapPackListItem
{
	protected override CashStoreItemType cashStoreItemType
	{
		get { return CashStoreItemType.STARTER_PACK; }
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (starter pack)");
	}
}
