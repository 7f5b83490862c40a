/// <summary>
/// Shop row for one real-money time warp: coins for its hours of digging at once.
/// </summary>
public class TimeWarpListItem : CashStoreItemListItem
{
	public TMPro.TextMeshPro descriptionLabel;

	protected override void ShowItemDetails(DefCashStoreItem cashStoreItemDef)
	{
		descriptionLabel.text = cashStoreItemDef.description;
	}
}
