/// <summary>
/// Popup data selecting the PopupHeroDetails prefab with the given transition type.
/// </summary>
public class PopupDataHeroDetails : PopupDataBase {
  public PopupDataHeroDetails(UiTransitionType transitionType) {
    prefabName = "PopupHeroDetails";
    this.transitionType = transitionType;
  }
}
