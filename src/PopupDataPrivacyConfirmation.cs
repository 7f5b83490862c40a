/// <summary>
/// Popup data that opens the privacy confirmation popup with the given transition.
/// </summary>
public class PopupDataPrivacyConfirmation : PopupDataBase
{
    public PopupDataPrivacyConfirmation(UiTransitionType transitionType)
    {
        prefabName = "PopupPrivacyConfirmation";
        this.transitionType = transitionType;
    }
}
