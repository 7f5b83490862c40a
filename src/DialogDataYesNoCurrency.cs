using System;

/// <summary>
/// A yes/no question about paying: the currency and the cost shown beside the message.
/// </summary>
public class DialogDataYesNoCurrency : DialogDataYesNoBase
{
    public ItemDropType currencyType;
    public int cost;

    public DialogDataYesNoCurrency(ItemDropType currencyType, int cost, string message, Action onNo, Action onYes, string noText, string yesText, UiTransitionType transitionType)
        : base("DialogYesNoCurrency", message, onNo, onYes, noText, yesText, transitionType)
    {
        this.currencyType = currencyType;
        this.cost = cost;
    }
}
