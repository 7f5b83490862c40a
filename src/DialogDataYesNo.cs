using System;

/// <summary>
/// A yes/no question under a title.
/// </summary>
public class DialogDataYesNo : DialogDataYesNoBase
{
    public string title;

    public DialogDataYesNo(string title, string message, Action onNo, Action onYes, string noText, string yesText, UiTransitionType transitionType)
        : base("DialogYesNo", message, onNo, onYes, noText, yesText, transitionType)
    {
        this.title = title;
    }
}
