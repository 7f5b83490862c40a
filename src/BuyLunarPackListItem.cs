/*
 * A store row for the one-time lunar pack, bought with real money through IapManager. Initialize
 * reads the pack's store definition and the player's purchased flag, then shows either the buy
 * button with its localized price or a sold-out checkmark. A click starts a purchase. Its callback
 * closes the modal dialog, then swaps to the checkmark and dismisses the popup on success, or
 * shows the purchase-failed dialog with the reason.
 */
using UnityEngine;

public class BuyLunarPackListItem : BaseListItem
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
		mCashStoreItemDef = Singleton<IapManager>.Instance.lunarPackCashStoreItemDef;
		if (Singleton<PlayerDataManager>.Instance.lunarPackPurchased)
		{
			buyButtonUiItem.gameObject.SetActive(value: false);
			soldOutCheckmark.SetActive(value: true);
		}
		else
		{
			buyButtonUiItem.gameObject.SetActive(value: true);
			soldOutCheckmark.SetActive(value: false);
			// The price is set only while the pack is unbought, because the label sits with the
			// buy button.
			currencyLabel.text = mCashStoreItemDef.localizedPrice;
		}
		nameLabel.text = mCashStoreItemDef.name;
		descriptionLabel.text = mCashStoreItemDef.description;
		RefreshUi();
	}

	private void HandleBuyButtonClicked()
	{
		Singleton<IapManager>.Instance.AttemptPurchase(mCashStoreItemDef, PurchaseCompletedCB);
	}

	private void PurchaseCompletedCB(string itemId, bool success, string failureReason)
	{
		// The dialog is closed for both outcomes, before the branch.
		Singleton<ModalDialogManager>.Instance.CloseDialog();
		if (success)
		{
			buyButtonUiItem.gameObject.SetActive(value: false);
			soldOutCheckmark.SetActive(value: true);
			Singleton<PopupManager>.Instance.DismissPopup();
		}
		else
		{
			Singleton<IapManager>.Instance.ShowPurchaseFailedDialog(failureReason, "Buy lunar pack (in diamond shop) purchase failed");
		}
	}

	public override float GetWidth()
	{
		return bgSprite.GetSpriteWidth();
	}

	public override float GetHeight()
	{
		return bgSprite.GetSpriteHeight();
	}

	/// <summary>
	/// Empty, since all visible state is set in Initialize and in the purchase callback.
	/// </summary>
	public override void RefreshUi()
	{
	}
}
