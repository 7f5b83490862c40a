using System;

/// <summary>
/// A message with one button; onClosed (may be null) runs when the dialog is closed.
/// </summary>
public class DialogDataMessageOneButton : DialogDataBase
{
    public string message;
    public Action onClosed;

    public DialogDataMessageOneButton(string message, UiTransitionType transitionType, Action onClosed = null)
    {
        prefabName = "DialogMessageOneButton";
        this.message = message;
        this.transitionType = transitionType;
        this.onClosed = onClosed;
    }
}
