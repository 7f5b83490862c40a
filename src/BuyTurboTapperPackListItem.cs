/// <summary>
/// One-time real-money row for the turbo tapper pack.
/// </summary>
public class BuyTurboTapperPackListItem : BuyIapPackListItem
{
	protected override DefCashStoreItem GetCashStoreItemDef()
	{
		return Singleton<IapManager>.Instance.turboTapperPackCashStoreItemDef;
	}

	protected override bool IsPackPurchased()
	{
		return Singleton<PlayerDataManager>.Instance.turboTapperPackPurchased;
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (turbo tapper pack)");
	}
}
