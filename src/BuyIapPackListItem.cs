using UnityEngine;

/// <summary>
/// One-time real-money pack row; the buy button opens the pack's purchase dialog, and the row
/// shows a sold-out checkmark once the pack is owned. Each pack's row names its store item and its
/// dialog.
/// </summary>
public abstract class BuyIapPackListItem : BaseListItem
{
	public tk2dSprite bgSprite;
	public tk2dUIItem buyButtonUiItem;
	public GameObject soldOutCheckmark;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descriptionLabel;
	public TMPro.TextMeshPro currencyLabel;

	protected DefCashStoreItem mCashStoreItemDef;

	protected abstract CashStoreItemType cashStoreItemType { get; }

	protected abstract void ShowBuyDialog();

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
		mCashStoreItemDef = Singleton<DefDataManager>.Instance.GetCashStoreItemDef((int)cashStoreItemType);
		nameLabel.text = mCashStoreItemDef.name;
		descriptionLabel.text = mCashStoreItemDef.description;
		currencyLabel.text = mCashStoreItemDef.localizedPrice;
		RefreshUi();
	}

	private void HandleBuyButtonClicked()
	{
		if (Singleton<ModalDialogManager>.Instance.dialogIsShowing)
			return;

		ShowBuyDialog();
	}

	/// <summary>
	/// The dialog most packs buy through.
	/// </summary>
	protected void ShowBuyIapPackDialog(string dialogName)
	{
		DialogDataBuyIapPack dialogData = new DialogDataBuyIapPack(mCashStoreItemDef, UiTransitionType.Grow, PurchasingCompletedCB);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogBuyIapPack>(dialogName, dialogData, true, 0.7f);
	}

	protected void PurchasingCompletedCB()
	{
		// Also runs after the failure message is closed, when this row may be gone.
		if (this != null)
			RefreshUi();
	}

	public override float GetHeight()
	{
		return bgSprite.GetSpriteHeight();
	}

	public override void RefreshUi()
	{
		bool purchased = !Helpers.IsPackNotOwned(cashStoreItemType);
		buyButtonUiItem.gameObject.SetActive(!purchased);
		soldOutCheckmark.SetActive(purchased);
	}
}
