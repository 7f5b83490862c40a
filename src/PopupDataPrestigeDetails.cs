/// <summary>
/// Popup data that opens the prestige details (Big Bang) popup with the given transition.
/// </summary>
public class PopupDataPrestigeDetails : PopupDataBase
{
    public PopupDataPrestigeDetails(UiTransitionType transitionType)
    {
        prefabName = "PopupPrestigeDetails";
        this.transitionType = transitionType;
    }
}
