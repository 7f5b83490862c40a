/*
 * Shows a modal offer for a bundle of three packs and runs its purchase. SetData copies the
 * offered def and the completion callback out of the dialog data and fills the labels. Close,
 * purchase and Escape share the mDisableInput flag, so only the first of them acts. Closing runs
 * the callback at once. Purchasing closes the dialog and hands the def to IapManager, whose result
 * comes back through PurchaseCompletedCB.
 */
#define ENABLE_SESSION_LOG

using System;
using TMPro;
using UnityEngine;

public class DialogBuyMegaPackBundle : DialogBase
{
    public tk2dUIItem closeButton;
    public tk2dUIItem purchaseButton;
    public TextMeshPro turboTapperPackNameLabel;
    public TextMeshPro turboTapperPackDescLabel;
    public TextMeshPro prospectorPackNameLabel;
    public TextMeshPro prospectorPackDescLabel;
    public TextMeshPro jurassicPackNameLabel;
    public TextMeshPro jurassicPackDescLabel;
    public TextMeshPro megaPackBundlekNameLabel;
    public TextMeshPro currencyLabel;
    public tk2dSprite discountSprite;
    public TextMeshPro discountPercentLabel;

    private Action mOnPurchasingCompletedCB;
    private DefCashStoreItem mCashStoreItemDef;
    private bool mDisableInput;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps each handler attached once, however
    /// often the object is enabled.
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
        // The log runs before the guard, so ignored repeat clicks still appear in the session log.
        Session.Log("Clicked close button on buy mega pack bundle dialog");

        if (mDisableInput)
            return;

        mDisableInput = true;

        if (mOnPurchasingCompletedCB != null)
        {
            mOnPurchasingCompletedCB();
        }

        if (Constants.LOG_ANALYTICS)
        {
            // Declining logs only the yes/no event for the offered def; the purchase event is
            // logged in PurchaseCompletedCB and only on success.
            AnalyticsManager.Instance.LogRandomIapDialogPurchaseYesNo(mCashStoreItemDef);
        }

        ModalDialogManager.Instance.CloseDialog();
    }

    private void HandlePurchaseClicked()
    {
        Session.Log("Clicked purchase for buy mega pack bundle dialog");

        if (mDisableInput)
            return;

        mDisableInput = true;

        // The dialog closes before the purchase starts, so the result is handled in
        // PurchaseCompletedCB using the member fields set in SetData, not the dialog data that
        // OnDestroy clears.
        ModalDialogManager.Instance.CloseDialog();
        IapManager.Instance.AttemptPurchase(mCashStoreItemDef, PurchaseCompletedCB);
    }

    private void PurchaseCompletedCB(string itemId, bool success, string failureReason)
    {
        if (Constants.LOG_ANALYTICS)
        {
            if (success)
            {
                AnalyticsManager.Instance.LogRandomIapDialogPurchase(mCashStoreItemDef);
            }

            AnalyticsManager.Instance.LogRandomIapDialogPurchaseYesNo(mCashStoreItemDef);
        }

        ModalDialogManager.Instance.CloseDialog();

        // On failure the callback is not run here but handed to the failure dialog with the reason
        // and a breadcrumb naming the def.
        if (!success)
        {
            string breadcrumbsString = string.Format("Buy mega pack bundle {0} (from dialog) purchase failed", mCashStoreItemDef.name);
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
	    // Escape acts like the close button, except while a callout is showing.
	    if (Input.GetKeyDown(KeyCode.Escape) && !CalloutManager.Instance.calloutIsShowing)
	    {
	  	    HandleCloseClicked();
	    }
    }

    public override void SetData(IGuiData dialogData)
    {
        base.SetData(dialogData);

        DialogDataBuyMegaPackBundle data = (DialogDataBuyMegaPackBundle)dialogData;
        mCashStoreItemDef = data.cashStoreItemDef;
        mOnPurchasingCompletedCB = data.onPurchasingCompleted;

        // The contained packs come from fixed defs on IapManager rather than from the offered
        // item; only the bundle name and price come from mCashStoreItemDef.
        turboTapperPackNameLabel.text       = IapManager.Instance.turboTapperPackCashStoreItemDef.name;
        turboTapperPackDescLabel.text       = IapManager.Instance.turboTapperPackCashStoreItemDef.description;
        prospectorPackNameLabel.text        = IapManager.Instance.prospectorPackCashStoreItemDef.name;
        prospectorPackDescLabel.text        = IapManager.Instance.prospectorPackCashStoreItemDef.description;
        jurassicPackNameLabel.text          = IapManager.Instance.jurassicPackCashStoreItemDef.name;
        jurassicPackDescLabel.text          = IapManager.Instance.jurassicPackCashStoreItemDef.description;
        megaPackBundlekNameLabel.text       = mCashStoreItemDef.name;
        currencyLabel.text                  = mCashStoreItemDef.localizedPrice;

        // With discountPercent 25 the localized text has its [percent] token replaced by 25; at
        // zero or below the sprite is hidden and the label text is left unchanged.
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

        DialogDataBuyMegaPackBundle data = (DialogDataBuyMegaPackBundle)dialogData;
        // This clears only the data object's references; mCashStoreItemDef and
        // mOnPurchasingCompletedCB keep theirs.
        data.cashStoreItemDef = null;
        data.onPurchasingCompleted = null;
    }
}
