using UnityEngine;

/// <summary>
/// Shop row for one real-money time warp: coins for its hours of digging at once.
/// </summary>
public class TimeWarpListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public tk2dUIItem buyButtonUiItem;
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
		if (!success)
			Singleton<IapManager>.Instance.ShowPurchaseFailedDialog(failureReason, string.Format("Buy {0} (in diamond shop) purchase failed", mCashStoreItemDef.name));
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
	}
}
