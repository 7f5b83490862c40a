/// <summary>
/// One-time real-money row for the ruby pack.
/// </summary>
public class BuyRubyPackListItem : BuyIapPackListItem
{
	protected override CashStoreItemType cashStoreItemType
	{
		get { return CashStoreItemType.RUBY_PACK; }
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (ruby pack)");
	}
}
