/*
 * Shows a modal offer for a bundle of three power-ups and runs its purchase. SetData stores the
 * offered def and the completion callback, then fills the contents labels from defs fetched by
 * fixed ids from DefDataManager. The close and purchase buttons and Escape share mDisableInput, so
 * at most one of them acts. A purchase goes through IapManager, and PurchaseCompletedCB then
 * either runs the callback or passes it to the failure dialog.
 */
#define ENABLE_SESSION_LOG

using System;
using TMPro;
using UnityEngine;

public class DialogBuyPowerUpBundle : DialogBase
{
    public tk2dUIItem closeButton;
    public tk2dUIItem purchaseButton;
    public TextMeshPro doubleCoinsNameLabel;
    public TextMeshPro doubleCoinsDescLabel;
    public TextMeshPro doubleDamageNameLabel;
    public TextMeshPro doubleDamageDescLabel;
    public TextMeshPro moreFossilsNameLabel;
    public TextMeshPro moreFossilsDescLabel;
    public TextMeshPro powerUpBundleNameLabel;
    public TextMeshPro currencyLabel;
    public tk2dSprite discountSprite;
    public TextMeshPro discountPercentLabel;

    private Action mOnPurchasingCompletedCB;
    private DefCashStoreItem mCashStoreItemDef;
    private bool mDisableInput;

    /// <summary>
    /// Handlers are attached while enabled and detached in OnDisable, so each is subscribed once.
    /// </summary>
    private void OnEnable()
    {
        closeButton.OnClick += HandleCloseClicked;
        purchaseButton.OnClick += HandlePurchaseClicked;
    }

    private void OnDisable()
    {
        closeButton.OnClick -= HandleCloseClicked;
        purchaseButton.OnClick -= HandlePurchaseClicked;
    }

    private void HandleCloseClicked()
    {
        Session.Log("Clicked close button on buy power up bundle dialog");

        // After either button or Escape has acted, this stays true and later input is only logged.
        if (mDisableInput)
            return;

        mDisableInput = true;

        // Declining still runs the completion callback, before the analytics event and the close,
        // so the callback runs whether the offer is declined or bought.
        if (mOnPurchasingCompletedCB != null)
        {
            mOnPurchasingCompletedCB();
        }

        if (Constants.LOG_ANALYTICS)
        {
            AnalyticsManager.Instance.LogRandomIapDialogPurchaseYesNo(mCashStoreItemDef);
        }

        ModalDialogManager.Instance.CloseDialog();
    }

    private void HandlePurchaseClicked()
    {
        Session.Log("Clicked purchase for buy power up bundle dialog");

        if (mDisableInput)
            return;

        mDisableInput = true;

        // The dialog is closed first; the purchase result arrives later in PurchaseCompletedCB.
        ModalDialogManager.Instance.CloseDialog();
        IapManager.Instance.AttemptPurchase(mCashStoreItemDef, PurchaseCompletedCB);
    }

    private void PurchaseCompletedCB(string itemId, bool success, string failureReason)
    {
        // A successful purchase logs both the purchase and the yes/no event; a failed one logs
        // only the yes/no event.
        if (Constants.LOG_ANALYTICS)
        {
            if (success)
            {
                AnalyticsManager.Instance.LogRandomIapDialogPurchase(mCashStoreItemDef);
            }

            AnalyticsManager.Instance.LogRandomIapDialogPurchaseYesNo(mCashStoreItemDef);
        }
        
        ModalDialogManager.Instance.CloseDialog();

        if (!success)
        {
            // On failure the callback goes to the failure dialog instead of running here, together
            // with the reason and a breadcrumb naming the def.
            string breadcrumbsString = string.Format("Buy power up bundle {0} (from dialog) purchase failed", mCashStoreItemDef.name);
            IapManager.Instance.ShowPurchaseFailedDialog(failureReason, breadcrumbsString, mOnPurchasingCompletedCB);
        }
        else
        {
            if (mOnPurchasingCompletedCB != null)
            {
                mOnPurchasingCompletedCB();
            }
        }
    }

    private void Update()
    {
        // Escape is treated as the close button unless a callout is showing.
        if (Input.GetKeyDown(KeyCode.Escape) && !CalloutManager.Instance.calloutIsShowing)
        {
            HandleCloseClicked();
        }
    }

    public override void SetData(IGuiData dialogData)
    {
        base.SetData(dialogData);

        // Passing any other IGuiData type makes this cast throw.
        DialogDataBuyPowerUpBundle data = (DialogDataBuyPowerUpBundle)dialogData;
        mCashStoreItemDef = data.cashStoreItemDef;
        mOnPurchasingCompletedCB = data.onPurchasingCompleted;

        // The contents are looked up by fixed def ids, so these labels depend on those items
        // existing in the cash store data.
        DefCashStoreItem doubleCoins = Singleton<DefDataManager>.Instance.GetCashStoreItemDef((int)CashStoreItemType.DOUBLE_COINS);
        doubleCoinsNameLabel.text = doubleCoins.name;
        doubleCoinsDescLabel.text = doubleCoins.description;

        DefCashStoreItem doubleDamage = Singleton<DefDataManager>.Instance.GetCashStoreItemDef((int)CashStoreItemType.DOUBLE_DAMAGE);
        doubleDamageNameLabel.text = doubleDamage.name;
        doubleDamageDescLabel.text = doubleDamage.description;

        DefCashStoreItem moreFossils = Singleton<DefDataManager>.Instance.GetCashStoreItemDef((int)CashStoreItemType.MORE_FOSSILS);
        moreFossilsNameLabel.text = moreFossils.name;
        moreFossilsDescLabel.text = moreFossils.description;

        // Only the title and price come from the offered def; the contents labels above do not
        // depend on it.
        powerUpBundleNameLabel.text = mCashStoreItemDef.name;
        currencyLabel.text          = mCashStoreItemDef.localizedPrice;

        // For a discountPercent of 15 the [percent] token becomes 15; at zero or below the sprite
        // is hidden and the label is not touched.
        if (mCashStoreItemDef.discountPercent > 0)
        {
            discountSprite.gameObject.SetActive(true);
            discountPercentLabel.text = L.Get("BuyIapPackDiscountPercent").Replace("[percent]", mCashStoreItemDef.discountPercent.ToString());
        }
        else
        {
            discountSprite.gameObject.SetActive(false);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        DialogDataBuyPowerUpBundle data = (DialogDataBuyPowerUpBundle)dialogData;
        // Only the data object's references are dropped; this object's fields still hold the def
        // and callback.
        data.cashStoreItemDef = null;
        data.onPurchasingCompleted = null;
    }
}
