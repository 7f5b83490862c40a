/// <summary>
/// One-time real-money row for the prospector's pack.
/// </summary>
public class BuyProspectorPackListItem : BuyIapPackListItem
{
	protected override CashStoreItemType cashStoreItemType
	{
		get { return CashStoreItemType.PROSPECTOR_PACK; }
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (prospector pack)");
	}
}
