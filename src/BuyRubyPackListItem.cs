/// <summary>
/// One-time real-money row for the ruby pack.
/// </summary>
public class BuyRubyPackListItem : BuyIapPackListItem
{
	protected override DefCashStoreItem GetCashStoreItemDef()
	{
		return Singleton<DefDataManager>.Instance.GetCashStoreItemDef((int)CashStoreItemType.RUBY_PACK);
	}

	protected override bool IsPackPurchased()
	{
		return Singleton<PlayerDataManager>.Instance.rubyPackPurchased;
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (ruby pack)");
	}
}
