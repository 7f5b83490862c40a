using System;

/// <summary>
/// What every yes/no dialog shows and runs: the message, the button texts and what each answer
/// runs (either action may be null).
/// </summary>
public abstract class DialogDataYesNoBase : DialogDataBase
{
    public string message;
    public Action onNo;
    public Action onYes;
    public string noText;
    public string yesText;

    protected DialogDataYesNoBase(string prefabName, string message, Action onNo, Action onYes, string noText, string yesText, UiTransitionType transitionType)
    {
        this.prefabName = prefabName;
        this.message = message;
        this.onNo = onNo;
        this.onYes = onYes;
        this.noText = noText;
        this.yesText = yesText;
        this.transitionType = transitionType;
    }
}
