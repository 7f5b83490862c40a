using UnityEngine;

/// <summary>
/// One-time real-money pack row; the buy button opens the pack's purchase dialog, and the row
/// shows a sold-out checkmark once the pack is owned.
/// </summary>
public class BuyPowerUpBundleListItem : BaseListItem
{
	public tk2dSprite bgSprite;
	public tk2dUIItem buyButtonUiItem;
	public GameObject soldOutCheckmark;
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

	public void Initialize()
	{
		mCashStoreItemDef = Singleton<DefDataManager>.Instance.GetCashStoreItemDef((int)CashStoreItemType.POWER_UP_BUNDLE);
		nameLabel.text = mCashStoreItemDef.name;
		descriptionLabel.text = mCashStoreItemDef.description;
		currencyLabel.text = mCashStoreItemDef.localizedPrice;
		RefreshUi();
	}

	private void HandleBuyButtonClicked()
	{
		if (Singleton<ModalDialogManager>.Instance.dialogIsShowing)
			return;

		DialogDataBuyPowerUpBundle dialogData = new DialogDataBuyPowerUpBundle(mCashStoreItemDef, UiTransitionType.Grow, PurchasingCompletedCB);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogBuyPowerUpBundle>("Buy Power Up Bundle Dialog", dialogData, true, 0.7f);
	}

	private void PurchasingCompletedCB()
	{
		// Also runs after the failure message is closed, when this row may be gone.
		if (this != null)
			RefreshUi();
	}

	public override float GetWidth()
	{
		return bgSprite.GetSpriteWidth();
	}

	public override float GetHeight()
	{
		return bgSprite.GetSpriteHeight();
	}

	public override void RefreshUi()
	{
		bool purchased = Singleton<PlayerDataManager>.Instance.powerUpBundlePurchased;
		buyButtonUiItem.gameObject.SetActive(!purchased);
		soldOutCheckmark.SetActive(purchased);
	}
}
