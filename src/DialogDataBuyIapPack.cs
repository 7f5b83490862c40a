#define ENABLE_SESSION_LOG

using System;
using OBMENIA;

public class DialogDataBuyIapPack : DialogDataBase
{
  public DefCashStoreItem cashStoreItemDef = null;
  public Action onPurchasingCompleted = null;
  public string headingLabelOverride;
  public bool isRandomIapOffer = false;
  
  public DialogDataBuyIapPack(DefCashStoreItem cashStoreItemDef, UiTransitionType transitionType, Action onPurchasingCompleted = null, string headingLabelOverride = "", bool isRandomIapOffer = false)
  {
    this.prefabName = "DialogBuyIapPack";
    
    this.cashStoreItemDef = cashStoreItemDef;
    this.transitionType = transitionType;
    this.onPurchasingCompleted = onPurchasingCompleted;
    // With the default "", the dialog uses its localized heading.
    this.headingLabelOverride = headingLabelOverride;
    this.isRandomIapOffer = isRandomIapOffer;
  }
}
