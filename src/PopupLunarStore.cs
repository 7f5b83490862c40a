/*
 * Runs the lunar store popup. It stretches to the screen height, lists lunar upgrades, shows the
 * player's moonstones and how many upgrade levels are bought out of the total, and offers the
 * lunar pack until it is purchased. SetData builds the layout, picks which description label to
 * show and caches the total upgrade count. RefreshUi then redraws the moonstone and upgrade
 * labels, and it runs again whenever PlayerDataManager reports a moonstone change. Buying opens a
 * modal IAP dialog whose callback closes the popup once the pack is owned.
 */
using UnityEngine;

public class PopupLunarStore : PopupBase
{
    public tk2dSlicedSprite listBgSprite;
    
    public tk2dUIItem closeButton;
    public LunarStoreScrollingList scrollingList;
    public tk2dUILayout uiLayout;
    public TMPro.TextMeshPro moonstonesLabel;
    
    public TMPro.TextMeshPro descLabelWhenButtonShowing;
    public TMPro.TextMeshPro descLabelWhenButtonHidden;
    public TMPro.TextMeshPro upgradesPurchasedLabel;
    
    public tk2dUIItem buyLunarPackButton;
    public TMPro.TextMeshPro debugInfoLabel;
    

    // ==============================
    // PRIVATE
    // ==============================
    // cached values
    private int mNumLunarUpgrades;
    
    // ==============================
    // MONOBEHAVIOUR
    // ==============================
    void OnEnable()
    {
        closeButton.OnClick += HandleCloseClicked;
        
        buyLunarPackButton.OnClick += HandleBuyLunarPackClicked;
        
        // OnMoonstonesModified is reached through the class name, so it is a static event; the
        // matching removal in OnDisable keeps it from holding a reference to a disabled or
        // destroyed popup.
        PlayerDataManager.OnMoonstonesModified += HandleMoonstonesModified;
    }
    
    void OnDisable()
    {
        closeButton.OnClick -= HandleCloseClicked;
        
        buyLunarPackButton.OnClick -= HandleBuyLunarPackClicked;
        
        PlayerDataManager.OnMoonstonesModified -= HandleMoonstonesModified;
    }
    
    void HandleCloseClicked()
    {
        PopupManager.Instance.DismissPopup();
    }
    
    void HandleBuyLunarPackClicked()
    {
        // Returns early so that a second dialog is not opened while one is already up.
        if (ModalDialogManager.Instance.dialogIsShowing)
        {
            return;
        }
        
        DialogDataBuyIapPack dialogData = new DialogDataBuyIapPack(IapManager.Instance.lunarPackCashStoreItemDef, UiTransitionType.Grow, PurchaseFinishedCB);
        ModalDialogManager.Instance.ShowDialog<DialogBuyIapPack>("Buy IAP Pack Dialog (lunar pack)", dialogData);
    }
    
    void PurchaseFinishedCB()
    {
        // If the dialog finishes and the purchased flag is still false, the store stays open.
        if (PlayerDataManager.Instance.lunarPackPurchased)
        {
            PopupManager.Instance.DismissPopup();
        }
    }
    
    void HandleMoonstonesModified(int totalMoonstones, int deltaMoonstones)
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
        // The layout spans x 5 to 352 and y 5 up to 5 plus the computed full-screen height.
        uiLayout.SetBounds(new Vector3(5.0f, bottomPadding, 0.0f), new Vector3(352.0f, bottomPadding + popupHeight));
        
        base.SetData(thePopupData);
        
        scrollingList.SetVisibleAreaLength(listBgSprite.GetHeight() - scrollingList.itemGapVertical);
        
        // Exactly one description label is visible, the one that matches whether the buy button is
        // shown.
        if (PlayerDataManager.Instance.lunarPackPurchased)
        {
            buyLunarPackButton.gameObject.SetActive(false);
            descLabelWhenButtonHidden.gameObject.SetActive(true);
            descLabelWhenButtonShowing.gameObject.SetActive(false);
        }
        else
        {
            buyLunarPackButton.gameObject.SetActive(true);
            descLabelWhenButtonHidden.gameObject.SetActive(false);
            descLabelWhenButtonShowing.gameObject.SetActive(true);
        }
        
        debugInfoLabel.gameObject.SetActive(false);
        
        // calculate the total number of upgrades
        mNumLunarUpgrades = 0;
        // The total is the sum of every upgrade's max level, so defs with max levels 5, 5 and 10
        // give 20. It must be set before RefreshUi, which reads it for the [total] placeholder.
        foreach (DefLunarUpgrade lunarUpgradeDef in DefDataManager.Instance.GetLunarUpgradeDefs())
        {
            mNumLunarUpgrades += lunarUpgradeDef.maxLevel;
        }
        
        RefreshUi();
    }
    
    // ==============================
    // PRIVATE METHODS
    // ==============================
    private void RefreshUi()
    {
        moonstonesLabel.text = PlayerDataManager.Instance.curMoonstones.ToString();
        
        int numLunarUpgrades = 0;
        // Bought levels are summed again on every refresh. With current levels 2, 0 and 3 and a
        // cached total of 20, the label gets 5 and 20. If a moonstone event arrives before
        // SetData, [total] shows 0.
        foreach (DefLunarUpgrade lunarUpgradeDef in DefDataManager.Instance.GetLunarUpgradeDefs())
        {
            numLunarUpgrades += lunarUpgradeDef.lunarUpgradeData.level;
        }
        upgradesPurchasedLabel.text = L.Get("LunarShopUpgradesPurchased").Replace("[value]", numLunarUpgrades.ToString()).
                                                                                                                                       Replace("[total]", mNumLunarUpgrades.ToString());
    }
    
    // Update is called once per frame
    void Update()
    {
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
