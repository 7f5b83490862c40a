using UnityEngine;

/// <summary>
/// Shop row for one permanent real-money player stat mod; once owned it shows a checkmark.
/// </summary>
public class CashStorePlayerStatModListItem : CashStoreItemListItem
{
	public GameObject purchasedCheckmark;
	public TMPro.TextMeshPro descriptionLabel;

	protected override void ShowItemDetails(DefCashStoreItem cashStoreItemDef)
	{
		descriptionLabel.text = cashStoreItemDef.description;
	}

	/// <summary>
	/// Owned: the buy button is replaced by the checkmark.
	/// </summary>
	public void ShowPurchasedUiComponents()
	{
		buyButtonUiItem.gameObject.SetActive(false);
		purchasedCheckmark.SetActive(true);
	}

	public override void RefreshUi()
	{
		bool purchased = mCashStoreItemDef.cashStoreItemData.numPurchased > 0;
		buyButtonUiItem.gameObject.SetActive(!purchased);
		purchasedCheckmark.SetActive(purchased);
	}
}
