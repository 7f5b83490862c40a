/// <summary>
/// Popup data for the digger details popup: the digger to show.
/// </summary>
public class PopupDataDiggerDetails : PopupDataBase
{
    public DefDigger diggerDef;

    public PopupDataDiggerDetails(DefDigger diggerDef, UiTransitionType transitionType)
    {
        prefabName = "PopupDiggerDetails";
        this.diggerDef = diggerDef;
        this.transitionType = transitionType;
    }
}
