/// <summary>
/// Popup data selecting the PopupLunarStore prefab with the given transition type.
/// </summary>
public class PopupDataLunarStore : PopupDataBase {
  public PopupDataLunarStore(UiTransitionType transitionType) {
    prefabName = "PopupLunarStore";
    this.transitionType = transitionType;
  }
}
