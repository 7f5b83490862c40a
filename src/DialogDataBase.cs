/// <summary>
/// Data that opens a dialog: prefabName names the dialog prefab, transitionType how it appears.
/// Subclasses set both in their constructors and add what their dialog shows.
/// </summary>
public class DialogDataBase : IGuiData
{
    public string prefabName;
    public UiTransitionType transitionType;
}
