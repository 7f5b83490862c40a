/// <summary>
/// Data that opens a popup: prefabName names the popup's object, transitionType how it appears.
/// Subclasses set both in their constructors and add what their popup shows.
/// </summary>
public class PopupDataBase : IGuiData
{
    public string prefabName;
    public UiTransitionType transitionType;
}
