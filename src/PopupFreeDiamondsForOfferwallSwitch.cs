/*
 * Shows a popup with a diamond count. When Okay is pressed it grants that many diamonds as item
 * drops, sets a player flag and closes itself. SetData must run first, because it stores the count
 * that the click handler uses.
 */
using UnityEngine;

public class PopupFreeDiamondsForOfferwallSwitch : PopupBase
{
    public tk2dUIItem okayButton;
    public TMPro.TextMeshPro diamondsLabel;
    
    
    // ==============================
    // PRIVATE
    // ==============================
    private int mNumDiamonds;
    
    
    // ==============================
    // MONOBEHAVIOUR
    // ==============================
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the handler is attached only while the popup is
        // enabled.
        okayButton.OnClick += HandleOkayClicked;
    }
    
    void OnDisable()
    {
        okayButton.OnClick -= HandleOkayClicked;
    }
    
    void HandleOkayClicked()
    {
        // spawn gob to "thank you" and track it
        ClickGame.Instance.CreateItemDrops(ItemDropType.DIAMOND, mNumDiamonds, Constants.MAX_DIAMOND_ITEM_DROPS_FOR_PACKS);
              
        PlayerDataManager.Instance.SetFlag(FlagType.ADGEM_DIAMONDS_GIVEN);
        
        PopupManager.Instance.DismissPopup();
    }
    
    
    // ==============================
    // PUBLIC METHODS
    // ==============================
    public override void SetData(IGuiData thePopupData)
    {
        base.SetData(thePopupData);
        
        // The data must be a PopupDataFreeDiamondsForOfferwallSwitch; any other type makes the
        // as-cast yield null and the next line throw.
        PopupDataFreeDiamondsForOfferwallSwitch popupData = thePopupData as PopupDataFreeDiamondsForOfferwallSwitch;
        mNumDiamonds = popupData.numDiamonds;
        diamondsLabel.text = popupData.numDiamonds.ToString();
    }
    
    // ==============================
    // PRIVATE METHODS
    // ==============================
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
