/*
 * Holds the store item, transition type and optional completion callback for the power-up bundle
 * dialog. It has no heading or random-offer fields.
 */
#define ENABLE_SESSION_LOG

using System;

public class DialogDataBuyPowerUpBundle : DialogDataBase
{
  public DefCashStoreItem cashStoreItemDef = null;
  public Action onPurchasingCompleted = null;
  
  public DialogDataBuyPowerUpBundle(DefCashStoreItem cashStoreItemDef, UiTransitionType transitionType, Action onPurchasingCompleted = null)
  {
    this.prefabName = "DialogBuyPowerUpBundle";
    
    this.cashStoreItemDef = cashStoreItemDef;
    this.transitionType = transitionType;
    this.onPurchasingCompleted = onPurchasingCompleted;
  }
}
