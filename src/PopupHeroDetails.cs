/*
 * Displays a full-screen hero details popup. SetData sizes the layout to the screen, fills the
 * description with the hero's localized name and fits the skins-and-pickaxes list to its
 * background. The close button and the Escape key both dismiss it through PopupManager.
 */
using UnityEngine;

public class PopupHeroDetails : PopupBase
{
    public tk2dSlicedSprite listBgSprite;
    public TMPro.TextMeshPro heroDetailsLabel;
    
    public tk2dUIItem closeButton;
    public HeroSkinsAndPickaxesScrollingList scrollingList;
    public tk2dUILayout uiLayout;
    public HeroForDetailsPopup heroSpineCharacter;
    
    
    // ==============================
    // MONOBEHAVIOUR
    // ==============================
    void OnEnable()
    {
        closeButton.OnClick += HandleCloseClicked;
    }
    
    void OnDisable()
    {
        closeButton.OnClick -= HandleCloseClicked;
    }
    
    void HandleCloseClicked()
    {
        PopupManager.Instance.DismissPopup();
    }
    
    
    // ==============================
    // PUBLIC METHODS
    // ==============================
    public override void SetData(IGuiData thePopupData)
    {
        float popupHeight = CalculateFullScreenPopupHeightToUse();
        float bottomPadding = 5.0f;
        // The layout spans x 5 to 352 and y 5 up to 5 plus the computed height, so a height of 500
        // puts the top edge at 505.
        uiLayout.SetBounds(new Vector3(5.0f, bottomPadding, 0.0f), new Vector3(352.0f, bottomPadding + popupHeight));
        
        base.SetData(thePopupData);
        
        heroDetailsLabel.text = L.Get("HeroDetailsDesc").Replace("[hero_name]", L.Get("HeroName_0"));
        
        // The visible length is the background height minus one vertical gap, so a 400-unit
        // background with a 10-unit gap leaves 390.
        scrollingList.SetVisibleAreaLength(listBgSprite.GetHeight() - scrollingList.itemGapVertical);
        
        heroSpineCharacter.transform.SetPositionZ(0.0f);
    }
    
    // ==============================
    // PRIVATE METHODS
    // ==============================
    // Update is called once per frame
    void Update()
    {
        // Escape works like the close button but is ignored while a modal dialog or callout is
        // showing.
        if ((Input.GetKeyDown(KeyCode.Escape)) &&
            (!ModalDialogManager.Instance.dialogIsShowing) &&
            (!CalloutManager.Instance.calloutIsShowing))
        {
            HandleCloseClicked();
        }
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
