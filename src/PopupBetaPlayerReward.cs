using TMPro;
using UnityEngine;

/// <summary>
/// Thanks a beta player with diamonds. The claim button awards them, records that they were given
/// (so the popup is not shown again) and dismisses the popup.
/// </summary>
public class PopupBetaPlayerReward : PopupBase
{
    public tk2dUIItem claimButton;
    public TextMeshPro diamondsLabel;

    private int mNumDiamonds;
    private bool mDisableInput;

    private void OnEnable()
    {
        claimButton.OnClick += HandleClaimClicked;
    }

    private void OnDisable()
    {
        claimButton.OnClick -= HandleClaimClicked;
    }

    private void HandleClaimClicked()
    {
        // A second tap before the popup is gone must not award the diamonds twice.
        if (mDisableInput)
        {
            return;
        }
        mDisableInput = true;

        Singleton<PlayerDataManager>.Instance.AwardDiamonds(mNumDiamonds);
        Singleton<PlayerDataManager>.Instance.SetFlag(FlagType.BETA_DIAMONDS_GIVEN);
        Singleton<PopupManager>.Instance.DismissPopup();
    }

    public override void SetData(IGuiData thePopupData)
    {
        base.SetData(thePopupData);

        PopupDataBetaPlayerReward popupData = (PopupDataBetaPlayerReward)thePopupData;
        mNumDiamonds = popupData.numDiamonds;
        diamondsLabel.text = popupData.numDiamonds.ToString();
    }
}
