/// <summary>
/// Popup data for the planet progress popup: the planet being played.
/// </summary>
public class PopupDataPlanetProgress : PopupDataBase
{
    public DefPlanet planetDef;

    public PopupDataPlanetProgress(DefPlanet planetDef, UiTransitionType transitionType)
    {
        prefabName = "PopupPlanetProgress";
        this.planetDef = planetDef;
        this.transitionType = transitionType;
    }
}
