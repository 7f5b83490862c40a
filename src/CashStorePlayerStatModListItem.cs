using UnityEngine;

/// <summary>
/// Shop row for one permanent real-money player stat mod; once owned it shows a checkmark.
/// </summary>
public class CashStorePlayerStatModListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public tk2dUIItem buyButtonUiItem;
	public GameObject purchasedCheckmark;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descriptionLabel;
	public TMPro.TextMeshPro currencyLabel;

	private DefCashStoreItem mCashStoreItemDef;

	private void OnEnable()
	{
		buyButtonUiItem.OnClick += HandleBuyButtonClicked;
	}

	private void OnDisable()
	{
		buyButtonUiItem.OnClick -= HandleBuyButtonClicked;
	}

	public void Initialize(DefCashStoreItem cashStoreItemDef)
	{
		mCashStoreItemDef = cashStoreItemDef;
		iconSprite.SetSprite(cashStoreItemDef.iconName);
		nameLabel.text = cashStoreItemDef.name;
		descriptionLabel.text = cashStoreItemDef.description;
		currencyLabel.text = cashStoreItemDef.localizedPrice;
		RefreshUi();
	}

	private void HandleBuyButtonClicked()
	{
		Singleton<IapManager>.Instance.AttemptPurchase(mCashStoreItemDef, PurchaseCompletedCB);
	}

	private void PurchaseCompletedCB(string itemId, bool success, string failureReason)
	{
		if (success)
			ShowPurchasedUiComponents();
		else
			Singleton<IapManager>.Instance.ShowPurchaseFailedDialog(failureReason, string.Format("Buy {0} (in diamond shop) purchase failed", mCashStoreItemDef.name));
	}

	/// <summary>
	/// Owned: the buy button is replaced by the checkmark.
	/// </summary>
	public void ShowPurchasedUiComponents()
	{
		buyButtonUiItem.gameObject.SetActive(false);
		purchasedCheckmark.SetActive(true);
	}

	public override float GetWidth()
	{
		return bgSprite.dimensions.x * transform.localScale.x;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		bool purchased = mCashStoreItemDef.cashStoreItemData.numPurchased > 0;
		buyButtonUiItem.gameObject.SetActive(!purchased);
		purchasedCheckmark.SetActive(purchased);
	}
}
