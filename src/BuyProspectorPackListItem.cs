/// <summary>
/// One-time real-money row for the prospector's pack.
/// </summary>
public class BuyProspectorPackListItem : BuyIapPackListItem
{
	protected override DefCashStoreItem GetCashStoreItemDef()
	{
		return Singleton<IapManager>.Instance.prospectorPackCashStoreItemDef;
	}

	protected override bool IsPackPurchased()
	{
		return Singleton<PlayerDataManager>.Instance.prospectorPackPurchased;
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (prospector pack)");
	}
}
