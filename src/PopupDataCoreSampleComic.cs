/// <summary>
/// Popup data that opens the core sample comic popup with the given transition.
/// </summary>
public class PopupDataCoreSampleComic : PopupDataBase
{
    public PopupDataCoreSampleComic(UiTransitionType transitionType)
    {
        prefabName = "PopupCoreSampleComic";
        this.transitionType = transitionType;
    }
}
