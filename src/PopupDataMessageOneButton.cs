/// <summary>
/// Popup data for PopupMessageOneButton: a heading and a message.
/// </summary>
public class PopupDataMessageOneButton : PopupDataBase
{
    public string headingText;
    public string message;

    public PopupDataMessageOneButton(string headingText, string message, UiTransitionType transitionType)
    {
        prefabName = "PopupMessageOneButton";
        this.headingText = headingText;
        this.message = message;
        this.transitionType = transitionType;
    }
}
