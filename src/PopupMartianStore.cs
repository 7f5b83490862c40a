/*
 * Runs the martian store popup. It stretches to the screen height, lists martian upgrades, shows
 * the player's marsbars and how many upgrade levels are bought out of the total, and offers the
 * martian pack until it is purchased. SetData lays out the popup, chooses the description label
 * and caches the total upgrade count. RefreshUi redraws the marsbar and upgrade labels, and it
 * runs again whenever PlayerDataManager reports a marsbar change. The buy button opens a modal IAP
 * dialog whose callback closes the popup once the pack is owned.
 */
using UnityEngine;

public class PopupMartianStore : PopupBase
{
    public tk2dSlicedSprite listBgSprite;
        
    public tk2dUIItem closeButton;
    public MartianStoreScrollingList scrollingList;
    public tk2dUILayout uiLayout;
    public TMPro.TextMeshPro marsbarsLabel;
    
    public TMPro.TextMeshPro descLabelWhenButtonShowing;
    public TMPro.TextMeshPro descLabelWhenButtonHidden;
    public TMPro.TextMeshPro upgradesPurchasedLabel;
    
    public tk2dUIItem buyMartianPackButton;
    public TMPro.TextMeshPro debugInfoLabel;
    

    // ==============================
    // PRIVATE
    // ==============================
    // cached values
    private int mNumMartianUpgrades;
    
    // ==============================
    // MONOBEHAVIOUR
    // ==============================
    void OnEnable()
    {
        closeButton.OnClick += HandleCloseClicked;
        
        buyMartianPackButton.OnClick += HandleBuyMartianPackClicked;
        
        // OnMarsbarsModified is a static event reached through the class name; removing the
        // handler in OnDisable stops it from keeping a disabled or destroyed popup alive and
        // receiving updates.
        PlayerDataManager.OnMarsbarsModified += HandleMarsbarsModified;
    }
    
    void OnDisable()
    {
        closeButton.OnClick -= HandleCloseClicked;
        
        buyMartianPackButton.OnClick -= HandleBuyMartianPackClicked;
        
        PlayerDataManager.OnMarsbarsModified -= HandleMarsbarsModified;
    }
    
    void HandleCloseClicked()
    {
        PopupManager.Instance.DismissPopup();
    }
    
    void HandleBuyMartianPackClicked()
    {
        // Ignores the click while any modal dialog is showing, so dialogs do not stack.
        if (ModalDialogManager.Instance.dialogIsShowing)
        {
            return;
        }
        
        DialogDataBuyIapPack dialogData = new DialogDataBuyIapPack(IapManager.Instance.martianPackCashStoreItemDef, UiTransitionType.Grow, PurchaseFinishedCB);
        ModalDialogManager.Instance.ShowDialog<DialogBuyIapPack>("Buy IAP Pack Dialog (martian pack)", dialogData);
    }
    
    void PurchaseFinishedCB()
    {
        // The popup closes only when the purchased flag is set after the dialog finishes;
        // otherwise it stays open.
        if (PlayerDataManager.Instance.martianPackPurchased)
        {
            PopupManager.Instance.DismissPopup();
        }
    }
    
    void HandleMarsbarsModified(int totalMarsbars, int deltaMarsbars)
    {
        RefreshUi();
    }


    // ==============================
    // PUBLIC METHODS
    // ==============================
    public override void SetData(IGuiData thePopupData)
    {
        // increase the height of the popup to fill the screen
        float popupHeight = CalculateFullScreenPopupHeightToUse();
        float bottomPadding = 5.0f;
        // The bounds run from x 5 to 352 and from y 5 to 5 plus the computed height, so a height
        // of 600 ends at 605.
        uiLayout.SetBounds(new Vector3(5.0f, bottomPadding, 0.0f), new Vector3(352.0f, bottomPadding + popupHeight));
        
        base.SetData(thePopupData);
        
        scrollingList.SetVisibleAreaLength(listBgSprite.GetHeight() - scrollingList.itemGapVertical);
        
        // The button and the two description labels switch together, so only the label that
        // matches the button's state is visible.
        if (PlayerDataManager.Instance.martianPackPurchased)
        {
            buyMartianPackButton.gameObject.SetActive(false);
            descLabelWhenButtonHidden.gameObject.SetActive(true);
            descLabelWhenButtonShowing.gameObject.SetActive(false);
        }
        else
        {
            buyMartianPackButton.gameObject.SetActive(true);
            descLabelWhenButtonHidden.gameObject.SetActive(false);
            descLabelWhenButtonShowing.gameObject.SetActive(true);
        }
        
        debugInfoLabel.gameObject.SetActive(false);
        
        // calculate the total number of upgrades
        mNumMartianUpgrades = 0;
        // The total is the sum of each upgrade's max level, for example 3, 4 and 8 give 15. It is
        // computed before RefreshUi, which substitutes it for [total].
        foreach (DefMartianUpgrade martianUpgradeDef in DefDataManager.Instance.GetMartianUpgradeDefs())
        {
            mNumMartianUpgrades += martianUpgradeDef.maxLevel;
        }
        
        RefreshUi();
    }
    
    // ==============================
    // PRIVATE METHODS
    // ==============================
    private void RefreshUi()
    {
        marsbarsLabel.text = PlayerDataManager.Instance.curMarsbars.ToString();
        
        int numMartianUpgrades = 0;
        // Current levels are summed on every refresh, so levels 1, 4 and 0 with a total of 15 fill
        // the label with 5 and 15. A marsbar event before SetData would show a total of 0.
        foreach (DefMartianUpgrade martianUpgradeDef in DefDataManager.Instance.GetMartianUpgradeDefs())
        {
            numMartianUpgrades += martianUpgradeDef.martianUpgradeData.level;
        }
        upgradesPurchasedLabel.text = L.Get("LunarShopUpgradesPurchased").Replace("[value]", numMartianUpgrades.ToString()).
                                                                                                                                      Replace("[total]", mNumMartianUpgrades.ToString());
    }
    
    // Update is called once per frame
    void Update()
    {
        // Escape closes the popup only when no modal dialog or callout is showing.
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
