using UnityEngine;

/// <summary>
/// Shop row for one real-money store item that the row buys straight from the store: its icon,
/// name and price, and a failure message when the purchase does not go through.
/// </summary>
public abstract class CashStoreItemListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public tk2dUIItem buyButtonUiItem;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro currencyLabel;

	protected DefCashStoreItem mCashStoreItemDef;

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
		ShowItemDetails(cashStoreItemDef);
		currencyLabel.text = cashStoreItemDef.localizedPrice;
		RefreshUi();
	}

	/// <summary>
	/// Fills the row's own labels (what the item gives).
	/// </summary>
	protected abstract void ShowItemDetails(DefCashStoreItem cashStoreItemDef);

	private void HandleBuyButtonClicked()
	{
		Singleton<IapManager>.Instance.AttemptPurchase(mCashStoreItemDef, PurchaseCompletedCB);
	}

	private void PurchaseCompletedCB(string itemId, bool success, string failureReason)
	{
		if (success)
			RefreshUi();
		else
			Singleton<IapManager>.Instance.ShowPurchaseFailedDialog(failureReason, string.Format("Buy {0} (in diamond shop) purchase failed", mCashStoreItemDef.name));
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
	}
}
