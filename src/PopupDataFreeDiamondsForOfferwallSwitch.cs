/// <summary>
/// Popup data that selects the PopupFreeDiamondsForOfferwallSwitch prefab and carries a diamond
/// count plus a transition type.
/// </summary>
public class PopupDataFreeDiamondsForOfferwallSwitch : PopupDataBase {
  public int numDiamonds;

  public PopupDataFreeDiamondsForOfferwallSwitch(int numDiamonds, UiTransitionType transitionType) {
    prefabName = "PopupFreeDiamondsForOfferwallSwitch";
    this.numDiamonds = numDiamonds;
    this.transitionType = transitionType;
  }
}
