using System;

/// <summary>
/// A yes/no question about paying: the currency and the cost shown beside the message, and what
/// each answer runs (either action may be null).
/// </summary>
public class DialogDataYesNoCurrency : DialogDataBase
{
    public ItemDropType currencyType;
    public int cost;
    public string message;
    public Action onNo;
    public Action onYes;
    public string noText;
    public string yesText;

    public DialogDataYesNoCurrency(ItemDropType currencyType, int cost, string message, Action onNo, Action onYes, string noText, string yesText, UiTransitionType transitionType)
    {
        prefabName = "DialogYesNoCurrency";
        this.currencyType = currencyType;
        this.cost = cost;
        this.message = message;
        this.onNo = onNo;
        this.onYes = onYes;
        this.noText = noText;
        this.yesText = yesText;
        this.transitionType = transitionType;
    }
}
