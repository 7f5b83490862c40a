/// <summary>
/// One-time real-money row for the turbo tapper pack.
/// </summary>
public class BuyTurboTapperPackListItem : BuyIapPackListItem
{
	protected override CashStoreItemType cashStoreItemType
	{
		get { return CashStoreItemType.TURBO_TAPPER_PACK; }
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (turbo tapper pack)");
	}
}
