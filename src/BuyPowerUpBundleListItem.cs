/// <summary>
/// One-time real-money row for the power-up bundle; buys through its own bundle dialog.
/// </summary>
public class BuyPowerUpBundleListItem : BuyIapPackListItem
{
	protected override CashStoreItemType cashStoreItemType
	{
		get { return CashStoreItemType.POWER_UP_BUNDLE; }
	}

	protected override void ShowBuyDialog()
	{
		DialogDataBuyPowerUpBundle dialogData = new DialogDataBuyPowerUpBundle(mCashStoreItemDef, UiTransitionType.Grow, PurchasingCompletedCB);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogBuyPowerUpBundle>("Buy Power Up Bundle Dialog", dialogData, true, 0.7f);
	}
}
