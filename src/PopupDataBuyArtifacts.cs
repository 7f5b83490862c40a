/// <summary>
/// Popup data that opens the buy artifacts popup with the given transition.
/// </summary>
public class PopupDataBuyArtifacts : PopupDataBase {
  public PopupDataBuyArtifacts(UiTransitionType transitionType) {
    prefabName = "PopupBuyArtifacts";
    this.transitionType = transitionType;
  }
}
