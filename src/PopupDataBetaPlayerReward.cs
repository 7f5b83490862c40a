/// <summary>
/// Popup data for the beta player reward: the number of diamonds the claim button awards.
/// </summary>
public class PopupDataBetaPlayerReward : PopupDataBase
{
    public int numDiamonds;

    public PopupDataBetaPlayerReward(int numDiamonds, UiTransitionType transitionType)
    {
        prefabName = "PopupBetaPlayerReward";
        this.numDiamonds = numDiamonds;
        this.transitionType = transitionType;
    }
}
