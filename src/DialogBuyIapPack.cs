/*
 * Shows one cash-store pack offer in a modal dialog and routes the player's choice to the purchase
 * flow. SetData copies the item, completion callback and random-offer flag from a
 * DialogDataBuyIapPack and fills the labels; the button handlers and the Escape key then work from
 * that state. A purchase click closes the dialog and hands the item to IapManager, whose callback
 * logs analytics, calls CloseDialog, and then either shows the failure dialog or runs the
 * completion callback. mDisableInput lets only the first close or purchase take effect. OnDestroy
 * clears the item and callback held by the data object.
 */
#define ENABLE_SESSION_LOG

using UnityEngine;
using System;
using OBMENIA;

public class DialogBuyIapPack : DialogBase
{
  public tk2dSprite bgSprite = null;
  public tk2dUIItem closeButton = null;
  public tk2dUIItem purchaseButton = null;
  public TMPro.TextMeshPro headingLabel = null;
  public TMPro.TextMeshPro nameLabel = null;
  public TMPro.TextMeshPro currencyLabel = null;
  public TMPro.TextMeshPro descriptionLabel = null;
  public tk2dSprite discountSprite = null;
  public TMPro.TextMeshPro discountPercentLabel = null;
  
  /// <summary>
  /// May be null. It runs when the dialog is closed and after a successful purchase; on failure it
  /// is handed to the failure dialog instead.
  /// </summary>
  private Action mOnPurchasingCompletedCB = null;
  private DefCashStoreItem mCashStoreItemDef = null;
  private bool mIsRandomIapOffer = false;
  /// <summary>
  /// Set by the first close or purchase, so a double tap, or Escape after a click, does nothing.
  /// </summary>
  private bool mDisableInput = false;

  void OnEnable()
  {
    // Matched by the removals in OnDisable, so enabling the object again does not add the handlers
    // twice.
    closeButton.OnClick += HandleCloseClicked;
    purchaseButton.OnClick += HandlePurchaseClicked;
  }

  void OnDisable()
  {
    closeButton.OnClick -= HandleCloseClicked;
    purchaseButton.OnClick -= HandlePurchaseClicked;
  }

  private void HandleCloseClicked()
  {
    // Logged before the guard, so ignored repeat clicks are still logged.
    Session.Log("Clicked close button on buy {0} dialog", mCashStoreItemDef.name);
    
    if(mDisableInput == true)
      return;
    mDisableInput = true;
      
    // The caller's callback also runs on a plain close, not only after a purchase.
    if(mOnPurchasingCompletedCB != null)
      mOnPurchasingCompletedCB();
    
    // A purchase logs this same event in PurchaseCompletedCB, so a random offer logs it once
    // whichever way the player leaves.
    if(mIsRandomIapOffer == true && Constants.LOG_ANALYTICS == true)
    {
      Singleton<AnalyticsManager>.Instance.LogRandomIapDialogPurchaseYesNo(mCashStoreItemDef);
    }
    
    Singleton<ModalDialogManager>.Instance.CloseDialog();
  }
  
  private void HandlePurchaseClicked()
  {
    Session.Log("Clicked purchase for buy {0} dialog", mCashStoreItemDef.name);

    if(mDisableInput == true)
      return;
    mDisableInput = true;

    // The dialog closes before the store flow starts, and the result arrives later through
    // PurchaseCompletedCB.
    Singleton<ModalDialogManager>.Instance.CloseDialog();
    Singleton<IapManager>.Instance.AttemptPurchase(mCashStoreItemDef, PurchaseCompletedCB);
  }
  
  /// <summary>
  /// IapManager callback; itemId is not read.
  /// </summary>
  private void PurchaseCompletedCB(string itemId, bool success, string failureReason)
  {
    if(mIsRandomIapOffer == true && Constants.LOG_ANALYTICS == true)
    {
      if(success == true)
      {
        Singleton<AnalyticsManager>.Instance.LogRandomIapDialogPurchase(mCashStoreItemDef);
      }
      
      Singleton<AnalyticsManager>.Instance.LogRandomIapDialogPurchaseYesNo(mCashStoreItemDef);
    }
    
    Singleton<ModalDialogManager>.Instance.CloseDialog();
    
    if(success == false)
    {
      string message = string.Format("Buy {0} (from dialog) purchase failed", mCashStoreItemDef.name);
      Singleton<IapManager>.Instance.ShowPurchaseFailedDialog(failureReason, message, mOnPurchasingCompletedCB);
    }
    else
    {
      if(mOnPurchasingCompletedCB != null)
        mOnPurchasingCompletedCB();
    }
  }
  
  void Update()
  {
    // Escape acts as the close button unless a callout is showing, and it goes through the same
    // input guard.
    if(Input.GetKeyDown(KeyCode.Escape) == true && Singleton<CalloutManager>.Instance.calloutIsShowing == false)
    {
      HandleCloseClicked();
    }
  }

  public override void SetData(IGuiData dialogData)
  {
    base.SetData(dialogData);
    
    // The as-cast yields null for any other data type, so this method expects a
    // DialogDataBuyIapPack.
    DialogDataBuyIapPack data = dialogData as DialogDataBuyIapPack;
    mCashStoreItemDef = data.cashStoreItemDef;
    mOnPurchasingCompletedCB = data.onPurchasingCompleted;
    mIsRandomIapOffer = data.isRandomIapOffer;

    bgSprite.SetSprite(mCashStoreItemDef.iconName);
    
    // Compared with string.Empty, so the constructor default "" selects the localized heading.
    if(data.headingLabelOverride != string.Empty)
    {
        headingLabel.text = data.headingLabelOverride;
    }
    else
    {
        headingLabel.text = L.Get("IapPackDialogHeading");
    }
    
    nameLabel.text = mCashStoreItemDef.name;
    descriptionLabel.text = mCashStoreItemDef.description;
    currencyLabel.text = mCashStoreItemDef.localizedPrice;
    
    // Example: with a discountPercent of 25, "[percent]" in the localized text becomes "25". A
    // value of 0 or below hides the badge sprite.
    if(mCashStoreItemDef.discountPercent > 0)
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
    
    DialogDataBuyIapPack data = this.dialogData as DialogDataBuyIapPack;
    data.cashStoreItemDef = null;
    data.onPurchasingCompleted = null;
  }
}
