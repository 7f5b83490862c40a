/// <summary>
/// Shop row for one real-money diamond pack; buying it goes straight to the store.
/// </summary>
public class DiamondPackListItem : CashStoreItemListItem
{
	public TMPro.TextMeshPro numDiamondsLabel;

	protected override void ShowItemDetails(DefCashStoreItem cashStoreItemDef)
	{
		numDiamondsLabel.text = cashStoreItemDef.numDiamonds.ToString();
	}
}
