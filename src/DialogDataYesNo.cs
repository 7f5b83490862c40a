using System;

/// <summary>
/// A yes/no question: the texts to show and what each answer runs (either action may be null).
/// </summary>
public class DialogDataYesNo : DialogDataBase
{
    public string title;
    public string message;
    public Action onNo;
    public Action onYes;
    public string noText;
    public string yesText;

    public DialogDataYesNo(string title, string message, Action onNo, Action onYes, string noText, string yesText, UiTransitionType transitionType)
    {
        prefabName = "DialogYesNo";
        this.title = title;
        this.message = message;
        this.onNo = onNo;
        this.onYes = onYes;
        this.noText = noText;
        this.yesText = yesText;
        this.transitionType = transitionType;
    }
}
