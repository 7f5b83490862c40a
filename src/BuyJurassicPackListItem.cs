/// <summary>
/// One-time real-money row for the jurassic pack.
/// </summary>
public class BuyJurassicPackListItem : BuyIapPackListItem
{
	protected override CashStoreItemType cashStoreItemType
	{
		get { return CashStoreItemType.JURASSIC_PACK; }
	}

	protected override void ShowBuyDialog()
	{
		ShowBuyIapPackDialog("Buy IAP Pack Dialog (jurassic pack)");
	}
}
