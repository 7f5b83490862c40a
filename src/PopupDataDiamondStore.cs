/// <summary>
/// Popup data that opens the diamond store popup with the given transition.
/// </summary>
public class PopupDataDiamondStore : PopupDataBase
{
    public PopupDataDiamondStore(UiTransitionType transitionType)
    {
        prefabName = "PopupDiamondStore";
        this.transitionType = transitionType;
    }
}
