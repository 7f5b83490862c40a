/*
 * Holds the store item, transition type and optional completion callback for the mega pack bundle
 * dialog. It has no heading or random-offer fields.
 */
#define ENABLE_SESSION_LOG

using System;

public class DialogDataBuyMegaPackBundle : DialogDataBase
{
  public DefCashStoreItem cashStoreItemDef = null;
  public Action onPurchasingCompleted = null;
  
  public DialogDataBuyMegaPackBundle(DefCashStoreItem cashStoreItemDef, UiTransitionType transitionType, Action onPurchasingCompleted = null)
  {
    this.prefabName = "DialogBuyMegaPackBundle";
    
    this.cashStoreItemDef = cashStoreItemDef;
    this.transitionType = transitionType;
    this.onPurchasingCompleted = onPurchasingCompleted;
  }
}
