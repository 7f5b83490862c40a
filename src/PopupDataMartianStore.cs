/// <summary>
/// Popup data selecting the PopupMartianStore prefab with the given transition type.
/// </summary>
public class PopupDataMartianStore : PopupDataBase {
  public PopupDataMartianStore(UiTransitionType transitionType) {
    prefabName = "PopupMartianStore";
    this.transitionType = transitionType;
  }
}
