/// <summary>
/// One-time real-money row for the mega pack bundle; buys through its own bundle dialog.
/// </summary>
public class BuyPackBundleListItem : BuyIapPackListItem
{
	protected override CashStoreItemType cashStoreItemType
	{
		get { return CashStoreItemType.PACK_BUNDLE; }
	}

	protected override void ShowBuyDialog()
	{
		DialogDataBuyMegaPackBundle dialogData = new DialogDataBuyMegaPackBundle(mCashStoreItemDef, UiTransitionType.Grow, PurchasingCompletedCB);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogBuyMegaPackBundle>("Buy IAP Mega Bundle Dialog", dialogData, true, 0.7f);
	}
}
