/*
 * Runs the digging loop of the clicker game scene. Each frame it turns damage per second, taps,
 * held touches with the turbo tapper pack, timed auto clicks and queued instant kills into damage
 * on the layer held by dirtLayerLogic. When DamageBlock breaks a layer, it spawns coin, fossil,
 * core sample and boss-currency drops through the DirtTopArea, updates PlayerDataManager stats and
 * hands the transition to isoTileHandler. The next layer is only set up when IsoTileHandler raises
 * its destroyed event, which reaches HandleRowDestroyed and InitNextLayer. The class also puts an
 * idle hero to sleep, credits coins for time away, saves every 120 seconds, and drives prestige
 * and planet changes, both of which reload this scene; static fields carry hero sleep, the buy
 * quantity choice and a first-creation flag across those reloads.
 */
#define ENABLE_SESSION_LOG

using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickGame : Singleton<ClickGame>
{
    //----------------------------------------------------------------------------------------------
    // Constants
    //----------------------------------------------------------------------------------------------
    private static bool s_FirstTimeClassCreated = true;

    /// <summary>
    /// Time away below this many seconds earns no away coins unless coins are already pending; see
    /// CalculateCoinReward.
    /// </summary>
    private const int MIN_SECONDS_FOR_COIN_BONUS_WHILE_AWAY = 120;

    private const float BLOCK_START_Y = 360f;
    /// <summary>
    /// Together with MAX_COIN_DROPS and LAYER_DESTROY_TIME_FOR_MAX_COIN_DROPS, this sets how many
    /// coin pickups a broken layer spawns, interpolated from mTimeToDestroyLayer in DamageBlock.
    /// </summary>
    private const int MIN_COIN_DROPS = 2;
    private const int MAX_COIN_DROPS = 8;
    private const float LAYER_DESTROY_TIME_FOR_MAX_COIN_DROPS = 5f; // layers destroyed faster than this wont get max coins

    private const int MAX_FOSSIL_DROPS = 10;

    /// <summary>
    /// A layer broken with less than this much digging time counts as a fast dig; the flag goes to
    /// isoTileHandler.DestroyBlockLayer and changes the destruction sound call.
    /// </summary>
    private const float FAST_DIG_THRESHOLD_SECONDS = 0.15f;

    /// <summary>
    /// While the hero sleeps, this many real taps wake him. The allowance is refilled every
    /// SLEEP_CLICKS_REFILL_TIMER_DURATION seconds, with three more when the turbo tapper pack is
    /// owned.
    /// </summary>
    private const int BASE_NUM_ALLOWED_SLEEP_CLICKS = 2;
    private const float SLEEP_CLICKS_REFILL_TIMER_DURATION = 5f;

    private const float SECONDS_BETWEEN_AUTO_GAME_SAVES = 120f;

    private const float DAMAGE_NUMBER_OFFSET_Y = 50f;

    /// <summary>
    /// Seconds without a real tap or touch before UpdateDigAndSleep puts the hero to sleep.
    /// </summary>
    private const float HERO_SLEEP_TIME = 30f;
    private const float BLOCK_HP_UPDATES_PER_SECOND = 10f;
    /// <summary>
    /// UpdateDigAndSleep refreshes the layer HP display on this interval, ten times a second.
    /// </summary>
    private const float BLOCK_HP_UPDATE_INTERVAL_SECONDS = 0.1f;
    //----------------------------------------------------------------------------------------------
    // Member variables
    //----------------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------------
    // Public Member variables
    //----------------------------------------------------------------------------------------------
    //--------------------------------------
    // Prefabs
    //--------------------------------------
    public GameObject objectPoolPrefab;
	public GameObject gameHudPrefab;
    public GameObject dirtTopAreaPrefab;
    public GameObject bigBangAnimationPrefab;
    public MoneyNumber moneyNumberPrefab;
    public DamageNumber damageNumberPrefab;
    public Transform numberLabelsParent;
    public tk2dUIItem dirtBlocksClickAreaUiItem;
    public GameObject prestigeDarknessOverlayPrefab;
    public GameObject buildingManagerPrefab;
    public GameObject adOfferManagerPrefab;
    public DirtLayerLogic dirtLayerLogic;
    public IsoTileHandler isoTileHandler;
    public GameObject itemDropsTweeningParent;
    public GameObject bossManagerPrefab;
    public GameObject moonstoneDropManagerPrefab;
    public GameObject marsbarDropManagerPrefab;

    //----------------------------------------------------------------------------------------------
    // Private and Protected Member variables
    //----------------------------------------------------------------------------------------------
    private List<int> mBuyQuantityTypes = new() { 1, 10, 25, 100, -1 }; // -1 = max

    // Managers
    private GameHud mGameHud;
    private AdOfferManager mAdOfferManager;
    private PlanetTimeline mPlanetTimeline;
    private BossManager mBossManager;
    private MoonstoneDropManager mMoonstoneDropManager;
    private MarsbarDropManager mMarsbarDropManager;
    private PlayerDataManager mPlayerDataManager;
    private PopupManager mPopupManager;
    private ModalDialogManager mDialogManager;
    private CalloutManager mCalloutManager;
    private ErrorHandler mErrorHandler;
    //
    private DirtTopArea mDirtTopArea;
    private BigBangAnimation mBigBangAnimation;
    private bool mPlayingBigBangAnimation;
    private bool mIsChangingScenes;
    //
    private Player mPlayer;

    /// <summary>
    /// Starts at the saved layer id in Awake and is handed to dirtLayerLogic and isoTileHandler in
    /// Start; after that it only grows through AddBlockRow.
    /// </summary>
    private int mNextDirtLayerIndex;
    private int mBlocksCreatedThisGame;
    /// <summary>
    /// mClicksThisSecond and mDamageThisSecond collect taps and damage for the running second.
    /// HandleSecondTimer flushes them into PlayerDataManager stats and zeroes them.
    /// </summary>
    private int mClicksThisSecond;
    private double mDamageThisSecond;
    private float mOneSecondCurTimeS;
    private float mTimeSinceLastSaveS;
    /// <summary>
    /// Idle time since the last real tap or touch. Timed auto clicks call HandleClick directly and
    /// never reset it, so the hero can fall asleep while they run.
    /// </summary>
    private float mTimeSinceClickS;
    /// <summary>
    /// Together with mMinNumFramesBeforeAllowingDirtHitSound, this throttles the dirt hit sound so
    /// rapid clicks play it at most once every few frames.
    /// </summary>
    private int mFrameCountWhenClickSoundLastPlayed;
    private int mMinNumFramesBeforeAllowingDirtHitSound;

    /// <summary>
    /// Static, so a sleeping hero stays asleep across a scene reload; Start turns it back into a
    /// nearly expired idle timer.
    /// </summary>
    private static bool s_HeroSleeping;
    private float mUpdateBlockHpCurTimeS;

    //
    private Rect mAutoClickAreaBounds;
    /// <summary>
    /// Fixed screen point used for damage numbers of auto clicks and instant kills, since those
    /// have no tap position; set by CacheClickAreaBounds.
    /// </summary>
    private float mAutoClickX;
    private float mAutoClickY;
    /// <summary>
    /// World-space rectangle of the full click collider, used by HandleStomps to accept touches.
    /// </summary>
    private Rect mTouchAreaBounds;
    //
    private PrestigeDarknessOverlay mPrestigeDarknessOverlay;
    private BuildingManager mBuildingManager;
    //
    private Camera mGameCamera;

    /// <summary>
    /// Static, so the chosen buy quantity survives scene reloads; only Prestige resets it to 0.
    /// </summary>
    private static int s_BuyQuantityTypeIndex;

    private DefPlanet mCurPlanetDef;
    private DataPlanet mCurPlanetData;
    private bool mAllowEarthworms;

    /// <summary>
    /// Instant kills requested while a layer is mid-destruction are counted here and applied one
    /// per frame by HandleClickingAndDamaging once the next layer is live.
    /// </summary>
    private int mNumInstantKillLayersPending;

    /// <summary>
    /// Grows by frame time in HandleClickingAndDamaging while a layer is live and the planet is not
    /// complete, and is zeroed when DamageBlock breaks a layer.
    /// </summary>
    private float mTimeToDestroyLayer;  // How long did the player take to destroy the layer? Slower layer destruction rewards more coin drops

    private float mCurSleepClickResetTimerS;
    /// <summary>
    /// Counts down with each real tap while the hero sleeps; reaching zero or below wakes him.
    /// </summary>
    private int mSleepClicksRemaining = BASE_NUM_ALLOWED_SLEEP_CLICKS;

    /// <summary>
    /// Set the first time CalculateCoinReward runs, whether or not any coins are awarded.
    /// </summary>
    private bool mAwayCoinsHaveBeenCalculatedAtLeastOnce;

    //
    private float mAutoClicksPerSecond = 10;
    /// <summary>
    /// The timed auto click timer counts down by frame time and gets one interval of 1/rate seconds
    /// added per fired click.
    /// </summary>
    private float mAutoClickCurTimeS;
    private bool mAutoClickEnabled;

    /// <summary>
    /// Swipe auto clicking repeats a full tap at mSwipeAutoClickWorldPosition while a touch is held
    /// inside the touch area, and only when the turbo tapper pack is owned.
    /// </summary>
    private float mSwipeAutoClicksPerSecond = 10;
    private float mSwipeAutoClickCurTimeS;
    private bool mSwipeAutoClickEnabled;
    private Vector3 mSwipeAutoClickWorldPosition = Vector3.zero;

    //----------------------------------------------------------------------------------------------
    // Delegates & events
    //----------------------------------------------------------------------------------------------
    public delegate void DirtLayerDestroyed(int totalBlocksDestroyed);
    /// <summary>
    /// Raised from DestroyActiveBlock, with mCurPlanetData.curLayerId as its argument, once
    /// IsoTileHandler reports that the layer destruction finished.
    /// </summary>
    public static event DirtLayerDestroyed OnDirtLayerDestroyed;

    /// <summary>
    /// Raised by IncrementBuyQuantityType with the new amount, which can be -1.
    /// </summary>
    public delegate void BuyQuantityModified(int buyQuantity);
    public static event BuyQuantityModified OnBuyQuantityModified;

    /// <summary>
    /// Raised from DamageBlock when a core sample layer breaks, after the planet is marked complete
    /// and its counters are updated.
    /// </summary>
    public delegate void PlanetCompleted(DefPlanet planetDef);
    public static event PlanetCompleted OnPlanetCompleted;

    //----------------------------------------------------------------------------------------------
    // Member functions
    //----------------------------------------------------------------------------------------------
    private void OnEnable()
    {
        // Both handlers are attached to static events, which would otherwise keep calling this
        // instance after it is disabled or replaced by a scene reload; OnDisable removes them.
        PlayerDataManager.OnApplicationResumed += HandleApplicationResumed;
        IsoTileHandler.OnDirtLayerDestroyed += HandleDirtLayerDestroyed;
    }

    private void OnDisable()
    {
        PlayerDataManager.OnApplicationResumed -= HandleApplicationResumed;
        IsoTileHandler.OnDirtLayerDestroyed -= HandleDirtLayerDestroyed;
    }

    /// <summary>
    /// Creates the Player, reads the active planet from PlayerDataManager and builds the scene's
    /// helper objects from prefabs. The object pool comes first. The HUD is parented to the
    /// "Cameras" object and the dirt top area to isoTileHandler. The big bang animation starts
    /// hidden until Prestige shows it. The PlanetTimeline built here is later handed to
    /// dirtLayerLogic and isoTileHandler in Start.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        mPlayer = new Player();
        mPlayer.InitializeCharacter(true);
        
        mCurPlanetDef = Singleton<PlayerDataManager>.Instance.activePlanetDef;
        mCurPlanetData = mCurPlanetDef.planetData;

        
        Helpers.CreateInstance<ObjectPool>(objectPoolPrefab);

        mGameHud = Helpers.CreateInstance<GameHud>(gameHudPrefab, GameObject.Find("Cameras").transform, true);

        mDirtTopArea = Helpers.CreateInstance<DirtTopArea>(dirtTopAreaPrefab, isoTileHandler.transform, true);
        
        mBigBangAnimation = Helpers.CreateInstance<BigBangAnimation>(bigBangAnimationPrefab, transform, true);
        mBigBangAnimation.gameObject.SetActive(false);

        mPrestigeDarknessOverlay = Helpers.CreateInstance<PrestigeDarknessOverlay>(prestigeDarknessOverlayPrefab);

        mBuildingManager = Helpers.CreateInstance<BuildingManager>(buildingManagerPrefab, transform, true);
        mAdOfferManager = Helpers.CreateInstance<AdOfferManager>(adOfferManagerPrefab, transform, true);

        mPlanetTimeline = new PlanetTimeline(mCurPlanetDef);

        mBossManager = Helpers.CreateInstance<BossManager>(bossManagerPrefab, transform, true);
        mMoonstoneDropManager = Helpers.CreateInstance<MoonstoneDropManager>(moonstoneDropManagerPrefab, transform, true);
        mMarsbarDropManager = Helpers.CreateInstance<MarsbarDropManager>(marsbarDropManagerPrefab, transform, true);

        mNextDirtLayerIndex = mCurPlanetData.curLayerId;

        mGameCamera = tk2dCamera.Instance.GetComponent<Camera>();

        // The minimum gap between dirt hit sounds is targetFrameRate/15 frames, using integer
        // division. A 60 fps target gives 4 frames, about 15 sounds a second. With no target (-1)
        // the gap is 5. A target below 15 gives 0, which lets the sound play every frame.
        if (Application.targetFrameRate == -1) {
            mMinNumFramesBeforeAllowingDirtHitSound = 5;
        }
        else {
            mMinNumFramesBeforeAllowingDirtHitSound = Application.targetFrameRate / 15;
        }
    }

    /// <summary>
    /// Must run after ResizeDirtBlocksClickArea, because it reads the click area's transform
    /// position. The touch rectangle starts at that position and spans the collider size. The auto
    /// click rectangle has its bottom 100 units lower and its top 150 units lower, so it is 50
    /// units shorter. Example: position (40, 300) and a 560 by 400 collider give auto bounds at y
    /// 200 with height 350, and mAutoClickX = 40 + 280 - 15 = 305.
    /// </summary>
    private void CacheClickAreaBounds()
    {
        BoxCollider collider = dirtBlocksClickAreaUiItem.GetComponent<BoxCollider>();

        float left = dirtBlocksClickAreaUiItem.transform.position.x;
        float right = dirtBlocksClickAreaUiItem.transform.position.x + collider.size.x;
        float bottom = dirtBlocksClickAreaUiItem.transform.position.y - 100f;
        float top = dirtBlocksClickAreaUiItem.transform.position.y + collider.size.y - 150f; // subtract some buffer to ensure auto clicks stay completely inside the collider
        mAutoClickAreaBounds = new Rect(left, bottom, right - left, top - bottom);

        mTouchAreaBounds = new Rect(
            dirtBlocksClickAreaUiItem.transform.position.x,
            dirtBlocksClickAreaUiItem.transform.position.y,
            collider.size.x,
            collider.size.y
        );

        // Auto Click
        mAutoClickX = mAutoClickAreaBounds.x + mAutoClickAreaBounds.width/2 - 15; // center
        // The auto click Y ignores the rectangle: it sits a fixed 255 units below the top of the
        // screen extents.
        mAutoClickY = Helpers.ScreenExtentsHeight - 255; // Avoid popup overlap
    }


    //--------------------------------------
    // Helpers
    //--------------------------------------
    private void LocateObjects()
    {
        // Start calls this first, because the popup checks, the away coin check and every later
        // frame use these cached managers.
        mPlayerDataManager = Singleton<PlayerDataManager>.Instance;
        mPopupManager = Singleton<PopupManager>.Instance;
        mDialogManager = Singleton<ModalDialogManager>.Instance;
        mCalloutManager = Singleton<CalloutManager>.Instance;
        mErrorHandler = Singleton<ErrorHandler>.Instance;
    }

    /// <summary>
    /// Caches managers, initialises dirtLayerLogic and isoTileHandler from the saved layer index,
    /// adds five rows, sizes the click area and then caches its bounds, and checks earthworms and
    /// away coins. After that it shows at most one startup popup, chosen in priority order, and
    /// tries the random IAP dialog only on first creation in the process.
    /// </summary>
    private void Start()
    {
        Session.Log("ClickGame.Start Screen: {0} x {1}, Screen.orientation: {2}",
            Screen.width,
            Screen.height,
            Screen.orientation
            );
        
        LocateObjects();

        dirtLayerLogic.Init(mNextDirtLayerIndex, mPlanetTimeline);
        dirtLayerLogic.InitNextLayer();
        // The layer display is hidden now and shown after the delay that CallActionDelayed
        // applies, placed 40 units above the top of the HUD's scrolling lists.
        dirtLayerLogic.gameObject.SetActive(false);
        MonoExtensions.CallActionDelayed(this, () => {
            dirtLayerLogic.gameObject.SetActive(true);
            dirtLayerLogic.transform.SetPositionY(Singleton<ClickGame>.Instance.gameHud.scrollingListsTopY + 40f);
        });

        isoTileHandler.Init(mNextDirtLayerIndex, mPlanetTimeline, mDirtTopArea);
        
        // Each AddBlockRow raises mNextDirtLayerIndex, so after this loop it is five past the
        // index given to the two Init calls above.
        for (int i = 0; i < 5; i++)
        {
            AddBlockRow();
        }
        
        ResizeDirtBlocksClickArea();

        CacheClickAreaBounds();

        CheckAllowEarthworms();


        CheckForBonusCoinsBasedOnElapsedTime();

        // A hero asleep before the reload is not restored as asleep directly. The idle timer is
        // set to 29.9 s, so UpdateDigAndSleep puts him to sleep again, with animation and stat,
        // about 0.1 s later.
        if (s_HeroSleeping) {
            s_HeroSleeping = false;
            mTimeSinceClickS = HERO_SLEEP_TIME - 0.1f;
        }

        if (mPlayerDataManager.FlagIsSet(FlagType.PRIVACY_POLICY_ACCEPTED))
        {
            Helpers.CreateAppsFlyerManagerIfDoesNotExist("Creating AppsFlyerManager from ClickGame (player previously accepted privacy policy)");
        }

        // The three branches are exclusive, and each needs no popup, dialog or callout showing.
        // The privacy confirmation comes first while the policy is not accepted, then beta
        // rewards, then the offerwall-switch diamonds.
        if (!mPlayerDataManager.FlagIsSet(FlagType.PRIVACY_POLICY_ACCEPTED)
            && !mPopupManager.isPopupShowing
            && !mDialogManager.dialogIsShowing
            && !mCalloutManager.calloutIsShowing)
        {
            PopupDataPrivacyConfirmation popupData = new PopupDataPrivacyConfirmation(UiTransitionType.None);
            Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupPrivacyConfirmation>(popupData, true);
        }
        else if (mPlayerDataManager.FlagIsSet(FlagType.WAS_BETA_PLAYER)
            && !mPopupManager.isPopupShowing
            && !mDialogManager.dialogIsShowing
            && !mCalloutManager.calloutIsShowing
            )
        {
            // A beta player first gets the 100 diamond popup. On a later start, once
            // BETA_DIAMONDS_GIVEN is set, the review prompt is offered; its flag is set before the
            // prompt, so it is offered only once.
            if (!mPlayerDataManager.FlagIsSet(FlagType.BETA_DIAMONDS_GIVEN))
            {
                PopupDataBetaPlayerReward popupData = new PopupDataBetaPlayerReward(100, UiTransitionType.None);
                Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupBetaPlayerReward>(popupData, true, 0.8f);
            }
            else if (!mPlayerDataManager.FlagIsSet(FlagType.ASK_FOR_REVIEW_SHOWN_BETA_PLAYER))
            {
                // Beta players were given diamond compensation, see if they want to review
                Singleton<PlayerDataManager>.Instance.SetFlag(FlagType.ASK_FOR_REVIEW_SHOWN_BETA_PLAYER);
                Helpers.CheckAndShowReviewPrompt(() => {
                    Constants.OpenUrlRateGame();
                });
            }
        }
        else if (
            !Helpers.useTapjoyOfferwall
            && mPlayerDataManager.FlagIsSet(FlagType.TAPJOY_FREE_DIAMONDS_GIVEN)
            && !mPlayerDataManager.FlagIsSet(FlagType.ADGEM_DIAMONDS_GIVEN)
            && !mPopupManager.isPopupShowing
            && !mDialogManager.dialogIsShowing
            && !mCalloutManager.calloutIsShowing
            )
        {
            // Reached only when the Tapjoy offerwall is off, Tapjoy free diamonds were given and
            // AdGem diamonds were not.
            PopupDataFreeDiamondsForOfferwallSwitch popupData = new PopupDataFreeDiamondsForOfferwallSwitch(100, UiTransitionType.None);
            Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupFreeDiamondsForOfferwallSwitch>(popupData, true, 0.8f);
        }


        // Runs only for the first ClickGame in the process; the flag is cleared unconditionally
        // afterwards.
        if (s_FirstTimeClassCreated) {
            CheckAndShowRandomIapDialog();
        }
        s_FirstTimeClassCreated = false;
    }


    /// <summary>
    /// Shows a purchase offer for a random pack the player does not own. It needs no popup, dialog,
    /// callout or big bang animation to be active, and at least
    /// Constants.SECONDS_BEFORE_CAN_SHOW_RANDOM_IAP_DIALOG seconds since the last offer. Called
    /// from Start and HandleApplicationResumed.
    /// </summary>
    private void CheckAndShowRandomIapDialog()
    {
        if (!Singleton<PopupManager>.Instance.isPopupShowing
            && !Singleton<ModalDialogManager>.Instance.dialogIsShowing
            && !Singleton<CalloutManager>.Instance.calloutIsShowing
            && !mPlayingBigBangAnimation)
        {
            TimeSpan timeSinceRandomIapDialogShown = DateTime.UtcNow.Subtract(Singleton<PlayerDataManager>.Instance.timeRandomIapDialogShown);

            if (timeSinceRandomIapDialogShown.TotalSeconds >= Constants.SECONDS_BEFORE_CAN_SHOW_RANDOM_IAP_DIALOG)
            {
                // The shown time is stamped before a pack is picked, so the cooldown restarts even
                // when no unowned pack exists.
                Singleton<PlayerDataManager>.Instance.UpdateTimeRandomIapDialogShown();

                DefCashStoreItem cashStoreItem = Helpers.GetRandomCashStoreItemDefForPackNotOwned();

                if (cashStoreItem != null)
                {
                    // The pack bundle and the power up bundle use their own bundle dialogs. Every
                    // other pack uses the generic IAP dialog.
                    if (cashStoreItem.defId == (int)CashStoreItemType.PACK_BUNDLE)
                    {
                        DialogDataBuyMegaPackBundle dialogData = new DialogDataBuyMegaPackBundle(cashStoreItem, UiTransitionType.Grow, null);
                        Singleton<ModalDialogManager>.Instance.ShowDialog<DialogBuyMegaPackBundle>("Buy IAP Mega Bundle Dialog", dialogData, true, 0.7f);
                    }
                    else if (cashStoreItem.defId == (int)CashStoreItemType.POWER_UP_BUNDLE)
                    {
                        DialogDataBuyPowerUpBundle dialogData = new DialogDataBuyPowerUpBundle(cashStoreItem, UiTransitionType.Grow, null);
                        Singleton<ModalDialogManager>.Instance.ShowDialog<DialogBuyPowerUpBundle>("Buy Power Up Bundle Dialog", dialogData, true, 0.7f);
                    }
                    else
                    {
                        DialogDataBuyIapPack dialogData = new DialogDataBuyIapPack(cashStoreItem, UiTransitionType.Grow, null, string.Empty, true);
                        string nameString = string.Format("Buy IAP Random Pack Dialog ({0})", cashStoreItem.name);
                        Singleton<ModalDialogManager>.Instance.ShowDialog<DialogBuyIapPack>(nameString, dialogData, true, 0.7f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sizes the click sprite to the screen width minus 80, and to 80% of the height between 30
    /// units above the HUD's scrolling lists and the top of the screen extents. It then centers the
    /// sprite horizontally; a width of 640 gives a 560 wide sprite at x 40.
    /// </summary>
    private void ResizeDirtBlocksClickArea()
    {
        float blocksClickWorldTopY = mGameHud.scrollingListsTopY + 30; // Place above scrolling lists

        tk2dSlicedSprite spriteClickBlocks = dirtBlocksClickAreaUiItem.GetComponent<tk2dSlicedSprite>();
        spriteClickBlocks.dimensions = new Vector2(Helpers.ScreenExtentsWidth - 80, (Helpers.ScreenExtentsHeight - blocksClickWorldTopY)*0.8f);
        spriteClickBlocks.transform.SetPositionXY((Helpers.ScreenExtentsWidth - spriteClickBlocks.dimensions.x)/2, blocksClickWorldTopY);
    }
    

    /// <summary>
    /// Only advances counters; the layer content itself is set up by dirtLayerLogic.InitNextLayer
    /// in HandleRowDestroyed.
    /// </summary>
    private void AddBlockRow()
    {
        mNextDirtLayerIndex++;
        mBlocksCreatedThisGame++;
    }

    /// <summary>
    /// Marks the scene as changing, fades out, collects every dropped item at once and plays the
    /// big bang animation. Only when the animation finishes does it reset the buy quantity and
    /// sleep state, run PlayerDataManager.Prestige with giveDoubleFossils, save locally and to the
    /// cloud, and reload this scene.
    /// </summary>
    public void Prestige(bool giveDoubleFossils = false)
    {
        mIsChangingScenes = true;

        mPrestigeDarknessOverlay.FadeOut(() => {
            mDirtTopArea.CollectAllItemsImmediately();

            //
            mPlayingBigBangAnimation = true;
            // From here mPlayingBigBangAnimation blocks the Escape dialog, DamageBlock, layer
            // break sounds, the random IAP dialog and auto saves for the rest of this instance.
            mBigBangAnimation.gameObject.SetActive(true);
            mBigBangAnimation.StartAnimation(() => {
                s_BuyQuantityTypeIndex = 0;

                if (s_HeroSleeping)
                {
                    s_HeroSleeping = false;
                    mTimeSinceClickS = 0;
                }

                Singleton<PlayerDataManager>.Instance.Prestige(giveDoubleFossils);
                Singleton<PlayerDataManager>.Instance.SaveData(true);
                Singleton<PlayFabManager>.Instance.SaveToCloud(true);
                Singleton<SceneManagerFentatra>.Instance.ChangeScene(SceneType.ClickGame, false);
            });
        });
    }

    public void PlayBigBangAnimationsDebug()
    {
        mBigBangAnimation.gameObject.SetActive(true);
        mBigBangAnimation.StartAnimation(null);
    }

    /// <summary>
    /// Uses the same fade and item collection as Prestige but no big bang. It stores the new active
    /// planet, saves locally and reloads this scene.
    /// </summary>
    public void ChangePlanet(int planetDefId)
    {
        mIsChangingScenes = true;
        mPrestigeDarknessOverlay.FadeOut(() => {
            mDirtTopArea.CollectAllItemsImmediately();

            Singleton<PlayerDataManager>.Instance.SetActivePlanetBeforeReloadingGameScene(planetDefId);
            Singleton<PlayerDataManager>.Instance.SaveData(true);
            Singleton<SceneManagerFentatra>.Instance.ChangeScene(SceneType.ClickGame, false);
        });
    }
    
    //----------------------------------------------------------------------------------------------
    private void Update()
    {
        //--------------------------------------
        // Check for back button press (esc key on pc)
        //--------------------------------------
        // NOTE: We can only quit when there are no popups or dialogs being shown
        if (!mPlayingBigBangAnimation && Input.GetKeyDown(KeyCode.Escape) 
                                      && !Singleton<PopupManager>.Instance.isPopupShowing 
                                      && !Singleton<ModalDialogManager>.Instance.dialogIsShowing
                                      && !Singleton<CalloutManager>.Instance.calloutIsShowing)
        {
            // Opens only when no big bang, popup, dialog or callout is active; the dialog's second
            // callback calls Application.Quit.
            DialogDataYesNo dialogData = new DialogDataYesNo(L.Get("DialogConfirmExitGameTitle"), 
                                                L.Get("DialogConfirmExitGameMessage"), null,
                                                () => {
                                                    UnityEngine.Application.Quit();
                                                }
                                                , L.Get("ButtonNo"), L.Get("ButtonYes"), UiTransitionType.Grow
                                                );
            
            Singleton<ModalDialogManager>.Instance.ShowDialog<DialogYesNo>("Confirm exit game (Android)", dialogData);
        }
        
        
        // Save
        UpdateSaveTimers();
        // After the save timer, the frame order is: the per-second stats, then the idle timer and
        // HP display, then touch taps, then passive dps damage or a queued instant kill, then auto
        // clicks.
        HandleSecondTimer();

        UpdateDigAndSleep();
        HandleStomps();
        HandleClickingAndDamaging();

        HandleAutoClicking();
    }

    public bool heroSleeping { get { return s_HeroSleeping; } }

    // Handles auto-clicking
    private void HandleAutoClicking()
    {
        // Timed auto clicks call HandleClick directly, so they deal damage without touching the
        // sleep logic. At most one fires per frame; if a frame outlasts the interval, the timer
        // stays at or below zero and fires again on the next frames until it catches up.
        if (mAutoClickEnabled && !mCurPlanetData.currentlyComplete)
        {
            mAutoClickCurTimeS -= Time.deltaTime;
            if (mAutoClickCurTimeS <= 0)
            {
                mAutoClickCurTimeS += 1f / mAutoClicksPerSecond;

                // Always play the sound for the sequence of autoclicks
                HandleClick(true, Vector3.zero, true);

                // Do multiple clicks per click if player has hammers or drones equipped
                int numTapsPerTap = (int)mPlayer.ReadStat(PlayerStatType.NumTapsPerActualTap);
                // Each fired auto click is repeated NumTapsPerActualTap times, and only the first
                // may play a sound; a stat of 3 gives three HandleClick calls.
                if (numTapsPerTap > 1) {
                    for (int i = 1; i < numTapsPerTap; i++) {
                        HandleClick(true, Vector3.zero, false);
                    }
                }
            }
        }

        
        

        // Swipe auto clicks go through ProcessRealClickOrTouch, so unlike timed ones they count as
        // real taps for waking and the idle timer. They repeat at mSwipeAutoClicksPerSecond, which
        // keeps its initial 10 since nothing here changes it.
        if (Singleton<PlayerDataManager>.Instance.turboTapperPackPurchased && mSwipeAutoClickEnabled && !mCurPlanetData.currentlyComplete)
        {
            mSwipeAutoClickCurTimeS -= Time.deltaTime;
            if (mSwipeAutoClickCurTimeS <= 0)
            {
                mSwipeAutoClickCurTimeS += 1f / mSwipeAutoClicksPerSecond;
                ProcessRealClickOrTouch(mSwipeAutoClickWorldPosition, (int)mPlayer.ReadStat(PlayerStatType.NumTapsPerActualTap));
            }
        }
    }

    /// <summary>
    /// Returns without changes when the planet is complete. Otherwise it sets the state and rate,
    /// primes the timer to one interval and clicks once at once, even when enable is false. At 10
    /// clicks a second the timer is primed to 0.1 s, so the next auto click fires 0.1 s later.
    /// </summary>
    public void EnableAutoClick(bool enable, int autoClicksPerSecond = 10)
    {
        if (mCurPlanetData.currentlyComplete)
            return;
        mAutoClickEnabled = enable;
        mAutoClicksPerSecond = autoClicksPerSecond;
        mAutoClickCurTimeS = 1f / mAutoClicksPerSecond;
        
        HandleClick(true, Vector3.zero, true);  // Always click once
    }

    /// <summary>
    /// Both overloads forward to DirtTopArea; -1 is the default maxDrops.
    /// </summary>
    public void CreateItemDrops(ItemDropType itemDropType, double value = 0, int maxDrops = -1)
    {
        mDirtTopArea.CreateItemDrops(itemDropType, value, maxDrops);
    }

    public void CreateItemDrops(ItemDropType itemDropType, double value, Vector3 spawnPosition, bool sendTowardsCenterOfDirtTopArea)
    {
        mDirtTopArea.CreateItemDrops(itemDropType, value, spawnPosition, sendTowardsCenterOfDirtTopArea, -1);
    }
    
    // ----------------------------------------------------------------------------------------------
    // Call this to properly decrement the current health of the dirt block, which destroys it when it reaches zero.
    // ----------------------------------------------------------------------------------------------
    private bool DamageBlock(double damage)
    {
        // Returns true only when this damage broke the layer. Damage is ignored, returning false,
        // when it is zero or negative, while a layer is being destroyed, during the big bang or
        // after an error. Otherwise it is added to the per-second damage stat before
        // dirtLayerLogic.TakeDamage.
        if (damage <= 0 || isoTileHandler.dirtLayerBeingDestroyed || mPlayingBigBangAnimation || mErrorHandler.errorOccurred)
        {
            return false;
        }

        // Update Stats
        mDamageThisSecond += damage;

        //
        if (dirtLayerLogic.TakeDamage(damage))
        {
            // Layer Destroyed
            if (!dirtLayerLogic.isCoreSample) // Coin Drops
            {
                // { 2 drops at 0 seconds, 8 drops at 5 seconds or more }
                int numDropsNeeded = (int)Mathf.Lerp(MIN_COIN_DROPS, MAX_COIN_DROPS, mTimeToDestroyLayer/LAYER_DESTROY_TIME_FOR_MAX_COIN_DROPS);
                // Mathf.Lerp clamps its fraction to 0..1 and the cast truncates. 2.5 s gives 2 + 6
                // * 0.5 = 5 drops, 0.9 s gives 3.08 and so 3, and 5 s or more gives 8.
                if (numDropsNeeded < 1)
                    numDropsNeeded = 1; // just in case
                CreateItemDrops(ItemDropType.COIN, dirtLayerLogic.money, numDropsNeeded);
            }

            if (dirtLayerLogic.dropsFossils) // Fossil drops
            {
                // Passes MAX_FOSSIL_DROPS (10) as maxDrops, with the layer's fossil amount as the
                // value.
                CreateItemDrops(ItemDropType.PENDING_FOSSIL, dirtLayerLogic.fossils, MAX_FOSSIL_DROPS);
            }

            if (dirtLayerLogic.dropsCoreSamples) // Core Sample
            {
                CreateItemDrops(ItemDropType.CORE_SAMPLE, dirtLayerLogic.coreSamples);
                
                // The core sample comic popup appears after the delay CallActionDelayed applies,
                // not in the same frame as the drop.
                MonoExtensions.CallActionDelayed(this, delegate {
                    Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupCoreSampleComic>(new PopupDataCoreSampleComic(UiTransitionType.None), true, 0.5f);
                });
            }

            // Ruby and Moonstone Drops - guaranteed a drop based on boss timers
            if (mBossManager.allowRubies && mBossManager.dirtShouldDropRuby)
            {
                // The ruby amount comes from the Player's RubyDropNumRubies stat, not from the
                // layer.
                double numRubies = mPlayer.ReadStat(PlayerStatType.RubyDropNumRubies);
                CreateItemDrops(ItemDropType.RUBY, numRubies);
            }

            if (mMoonstoneDropManager.allowMoonstones && mMoonstoneDropManager.dirtShouldDropMoonstone)
            {
                // Enable Lunar Store once we get a moonstone drop
                if (!mPlayerDataManager.FlagIsSet(FlagType.SHOW_LUNAR_STORE))
                {
                    // The store flag is set on the first moonstone drop, and the HUD button
                    // appears at once; later drops skip this.
                    mPlayerDataManager.SetFlag(FlagType.SHOW_LUNAR_STORE);
                    mGameHud.ShowLunarStoreButton();
                }

                double numMoonstones = mPlayer.ReadStat(PlayerStatType.MoonstoneDropNumMoonstones);
                CreateItemDrops(ItemDropType.MOONSTONE, numMoonstones);
            }

            if (mMarsbarDropManager.allowMarsbars && mMarsbarDropManager.dirtShouldDropMarsbar)
            {
                // Enable Martian Store once we get a marsbar drop
                if (!mPlayerDataManager.FlagIsSet(FlagType.SHOW_MARTIAN_STORE))
                {
                    mPlayerDataManager.SetFlag(FlagType.SHOW_MARTIAN_STORE);
                    mGameHud.ShowMartianStoreButton();
                }

                double numMarsbars = mPlayer.ReadStat(PlayerStatType.MarsbarDropNumMarsbars);
                CreateItemDrops(ItemDropType.MARSBAR, numMarsbars);
            }

            // Full Block Destroyed
            if (dirtLayerLogic.isObsidian) // Obsidian
            {
                mPlayerDataManager.ModifyStat(GameStatType.OBSIDIAN_LAYERS_DESTROYED, 1d);
                mPlayerDataManager.ModifyStat(GameStatType.CUR_GAME_OBSIDIAN_LAYERS_DESTROYED, 1d);  // Reset each prestige
            }
            else if (dirtLayerLogic.isCoreSample) // Core Sample, Planet Complete
            {
                // Auto clicks, real taps, passive dps damage and instant kills all check
                // currentlyComplete, so they all stop from here.
                mCurPlanetData.currentlyComplete = true;
                mCurPlanetData.numTimesCompleted++;
                Singleton<PlayerDataManager>.Instance.ModifyStat(GameStatType.NUM_TIMES_PLANET_COMPLETED, 1d);

                // Only planet defIds 0, 1 and 2 have their own completion counters; other planets
                // update only the total.
                switch (mCurPlanetDef.defId)
                {
                    case 0:
                        Singleton<PlayerDataManager>.Instance.ModifyStat(GameStatType.NUM_TIMES_PLANET_0_COMPLETED, 1d);
                        break;

                    case 1:
                        Singleton<PlayerDataManager>.Instance.ModifyStat(GameStatType.NUM_TIMES_PLANET_1_COMPLETED,  1d);
                        break;

                    case 2:
                        Singleton<PlayerDataManager>.Instance.ModifyStat(GameStatType.NUM_TIMES_PLANET_2_COMPLETED,  1d);
                        break;

                    default:
                        break;
                }

                if (Constants.LOG_ANALYTICS)
                {
                    Singleton<AnalyticsManager>.Instance.LogPlanetComplete(mCurPlanetDef);
                    // numTimesCompleted was incremented above, so 1 marks the first completion.
                    if (mCurPlanetData.numTimesCompleted == 1)
                    {
                        Singleton<AnalyticsManager>.Instance.LogPlanetCompleteFirstTime(mCurPlanetDef);
                    }
                }
                
                Session.Log("Player destroyed the core sample layer on planet {0} ({1}), this planet has been completed {2} times", 
                                 mCurPlanetDef.defId,
                                 mCurPlanetDef.planetName,
                                 mCurPlanetData.numTimesCompleted);

                dirtLayerLogic.HideHpBar();

                if (OnPlanetCompleted != null)
                    OnPlanetCompleted(mCurPlanetDef);
            }
            else // Normal Block
            {
                mPlayerDataManager.ModifyStat(GameStatType.NORMAL_GROUND_LAYERS_DESTROYED, 1d);
                mPlayerDataManager.ModifyStat(GameStatType.CUR_GAME_NORMAL_GROUND_LAYERS_DESTROYED, 1d); // Reset each prestige
            }
            
            // Any layer destroyed
            mPlayerDataManager.ModifyStat(GameStatType.TOTAL_GROUND_LAYERS_DESTROYED, 1d);
            mPlayerDataManager.ModifyStat(GameStatType.CUR_GAME_TOTAL_GROUND_LAYERS_DESTROYED, 1d); // Reset each prestige

            // Update
            mCurPlanetData.curLayerId++;

            // Earthworm enemies start appearing on 11th layer for first-time prospectors
            if (!mAllowEarthworms) {
                // Once earthworms are allowed, this check is skipped for good, since
                // mAllowEarthworms only ever becomes true.
                CheckAllowEarthworms();
            }
            
            // Example: a layer broken after 0.1 s of live digging counts as fast; one taking 0.2 s
            // does not.
            bool diggingFast = mTimeToDestroyLayer < FAST_DIG_THRESHOLD_SECONDS;

            // While isoTileHandler reports dirtLayerBeingDestroyed, DamageBlock refuses damage and
            // taps only show numbers. The next layer is set up when isoTileHandler raises its
            // destroyed event.
            isoTileHandler.DestroyBlockLayer(diggingFast);
            
            if (!mPlayingBigBangAnimation)
            {
                if (dirtLayerLogic.isObsidian)
                {
                    SoundEffect.Play("layer_destroyed_obsidian");
                }
                else if (dirtLayerLogic.isCoreSample)
                {
                    SoundEffect.Play("layer_destroyed_dirt");
                }
                else if (diggingFast)
                {
                    // Fast breaks pass an extra 0.4f argument to the same dirt sound.
                    SoundEffect.Play("layer_destroyed_dirt", 0.4f);
                }
                else
                {
                    SoundEffect.Play("layer_destroyed_dirt");
                }
            }

            mDirtTopArea.LayerDestroyed();

            // The coin drop count and the fast dig check above have already used the old value, so
            // resetting here starts timing the next layer.
            mTimeToDestroyLayer = 0f;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Enables earthworms once and never turns them off. On a planet with a defId above
    /// THE_GRASSLANDS they are allowed at once. On THE_GRASSLANDS they are allowed at once if the
    /// double prestige stat exceeds 0.9, otherwise once the stat is below 0.01 and curLayerId
    /// reaches MAX_FOSSIL_DROPS (10). A lower defId never allows them here. Called from Start and
    /// after each layer break.
    /// </summary>
    private void CheckAllowEarthworms() {
        if (!mAllowEarthworms) {
            bool allow = false;

            // Always allow earthworms on planets after the first one
            if (mCurPlanetDef.defId > (int)PlanetDefType.THE_GRASSLANDS)
            {
                allow = true;
            }
            else if (mCurPlanetDef.defId == (int)PlanetDefType.THE_GRASSLANDS)
                {
                // The player had Prestiged, allow earthworms immediately
                if (Singleton<PlayerDataManager>.Instance.ReadStat(GameStatType.NUM_TIMES_PRESTIGED) > 0.9)
                {
                    allow = true;
                }
                // The player hasn't Prestiged and we're on the Earth, show earthworms after layer 10 (index: 10, rows: 11) for a new first time player
                else if (mCurPlanetData.curLayerId >= MAX_FOSSIL_DROPS && Singleton<PlayerDataManager>.Instance.ReadStat(GameStatType.NUM_TIMES_PRESTIGED) < 0.01)
                {
                    allow = true;
                }
            }

            if (allow) {
                mAllowEarthworms = true;
                mDirtTopArea.SetAllowEarthworms();
            }
        }
    }

    /// <summary>
    /// Runs when IsoTileHandler reports the layer destruction finished: it notifies listeners, then
    /// advances to the next layer.
    /// </summary>
    private void DestroyActiveBlock()
    {
        if (OnDirtLayerDestroyed != null) {
            OnDirtLayerDestroyed(mCurPlanetData.curLayerId);
        }
        HandleRowDestroyed();
    }
    

    private void HandleRowDestroyed()
    {
        //
        AddBlockRow();

        dirtLayerLogic.InitNextLayer();
    }

    /// <summary>
    /// Mouse clicks are mapped through the tk2d screen camera, while touches in HandleStomps use
    /// mGameCamera; both then go through ProcessRealClickOrTouch.
    /// </summary>
    private void HandleDirtBlocksClickAreaClicked()
    {
        Vector3 clickWorldPosition = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
        ProcessRealClickOrTouch(clickWorldPosition, (int)mPlayer.ReadStat(PlayerStatType.NumTapsPerActualTap));
    }

    // Can be autoclicks, touch/click, drag
    private void ProcessRealClickOrTouch(Vector3 clickWorldPosition, int numClicksToDo = 1)
    {
        // Does nothing once the planet is complete. Otherwise it counts as player activity: it
        // resets the idle timer or, while asleep, uses one sleep click and wakes the hero when
        // none remain. The taps still run while asleep, so wake-up taps deal damage. numClicksToDo
        // of 3 gives one sounding HandleClick and two silent ones.
        if (mCurPlanetData.currentlyComplete) {
            return;
        }

        if (s_HeroSleeping) {
            // Check to wake up
            mSleepClicksRemaining--;
            if (mSleepClicksRemaining <= 0) {
                mDirtTopArea.hero.PlayDigAnimation();
                mTimeSinceClickS = 0;
                s_HeroSleeping = false;
                mPlayer.TriggerDiggerDamageMultiplierModified();
            }
        } else {
            mDirtTopArea.hero.PlayDigAnimation();
            mTimeSinceClickS = 0;
        }


        HandleClick(false, clickWorldPosition, true);
        
        if (numClicksToDo > 1) {
            for (int i = 1; i < numClicksToDo; i++) {
                HandleClick(false, clickWorldPosition, false);
            }
        }
    }

    /// <summary>
    /// Background time is added to the idle timer, so a pause of 30 s or more puts an awake hero to
    /// sleep on the next UpdateDigAndSleep. The same time feeds the away coin calculation, and the
    /// random IAP dialog may follow.
    /// </summary>
    private void HandleApplicationResumed(float elapsedTimeS, DateTime curDateTime) {
        mTimeSinceClickS += elapsedTimeS;
        
        CalculateCoinReward(elapsedTimeS);
        CheckAndShowRandomIapDialog();
    }

    private void HandleDirtLayerDestroyed() {
        DestroyActiveBlock();
    }

    /// <summary>
    /// Uses the closed time recorded by PlayerDataManager, so time spent with the app fully closed
    /// is credited at scene start.
    /// </summary>
    private void CheckForBonusCoinsBasedOnElapsedTime()
    {
        float elapsedSeconds = mPlayerDataManager.secondsElapsedWhileGameClosed;
        Session.Log("ClickGame.CheckForBonusCoinsBasedOnElapsedTime: game was closed for {0} seconds", elapsedSeconds);

        CalculateCoinReward(elapsedSeconds);
    }

    public bool awayCoinsHaveBeenCalculatedAtLeastOnce { get { return mAwayCoinsHaveBeenCalculatedAtLeastOnce; } }

    /// <summary>
    /// With no away coins pending, an award needs at least 120 s away, dps above 0.1 and a layer
    /// that is not a core sample. With coins already pending these gates are skipped and any
    /// non-negative time adds more. The base amount is multiplied by player.awayMoneyMultiplier and
    /// rounded. Example: layer HP 100, dps 50 and 3 coins a layer give 2.8 s per layer, so 280 s
    /// earns 300 coins before the multiplier.
    /// </summary>
    private void CalculateCoinReward(float elapsedSeconds)
    {
        Session.Log("CalculateCoinReward elapsedSeconds: {0:0.00}, DateTime.UtcNow: {1}", elapsedSeconds, DateTime.UtcNow);

        // Set before any early return, so it becomes true even when nothing is awarded.
        mAwayCoinsHaveBeenCalculatedAtLeastOnce = true;

        if (mPlayerDataManager.pendingAwayCoins < 0.1) { // See if we need to show the reward button
            if (elapsedSeconds < MIN_SECONDS_FOR_COIN_BONUS_WHILE_AWAY) // Don't award if less than this amount
                return;
            
            if (mPlayer.dps <= 0.1) // Don't award coins if the player has no dps
                return;

            if (dirtLayerLogic.isCoreSample) // Don't award coins for currentlyComplete layers, the player should prestige/change planets
                return;
        }

        if (elapsedSeconds < 0) {
            Session.Log("ClickGame.CalculateCoinReward - Player set their clock back, elapsed seconds: {0}, not adding any pending away coins", elapsedSeconds);
            return;
        }

        // D = T/(Tb/DPS + 0.8) * Cb, which is D = elapsed away seconds / (full layer time / dps + 0.8) * coins earned for a full layer
        double totalCoinsToAdd = CalculateCoinsEarnedFromTimePeriod(elapsedSeconds);

        // Apply Away player stat multiplier, then round
        var roundedTotalReward = Math.Round(totalCoinsToAdd * player.awayMoneyMultiplier);

        // Don't show a popup for a dismal amount of coins
        if (roundedTotalReward < 0.1 && Singleton<PlayerDataManager>.Instance.pendingAwayCoins < 0.1)
        {
            return;
        }

        // Also reached with a zero reward when coins are already pending, which adds nothing but
        // still asks for the button.
        mPlayerDataManager.AddPendingAwayCoins(roundedTotalReward);

        // The award button is requested only when the away coins popup is not already open.
        if (!mGameHud.awayCoinsPopupShowing)
            mGameHud.ShowPendingCoinsAwardButton(true);
    }

    /// <summary>
    /// Same estimate as CalculateCoinsEarnedFromTimePeriod, except that a dps below 0.1 is replaced
    /// by 5, so a player with no dps still gets an amount based on 5 dps.
    /// </summary>
    public double CalculateCoinsEarnedFromTimePeriodWithMinDpsForBossRewards(double seconds)
    {
        double layerMaxHp = dirtLayerLogic.maxHpRawValueNoObsidianOrFinalLayerInAreaMultipliers; // Be sure not to multiply by area multipliers here
        double layerCoins = dirtLayerLogic.moneyRawValueNoObsidianOrFinalLayerInAreaMultipliers; // And here
        double dps = mPlayer.dps < 0.1 ? 5d : mPlayer.dps;
        var numLayers = seconds / (layerMaxHp / dps + 0.8f);
        return Math.Round(numLayers * layerCoins);
    }

    /// <summary>
    /// Treats the time span as full layers broken at the current dps, each taking HP/dps seconds
    /// plus 0.8 s, and multiplies by the layer's coin value, then rounds. Both raw values exclude
    /// obsidian and final-layer multipliers. With dps 0 and positive HP, the per-layer time is
    /// infinite in double arithmetic and the result is 0.
    /// </summary>
    public double CalculateCoinsEarnedFromTimePeriod(double seconds)
    {
        double layerMaxHp = dirtLayerLogic.maxHpRawValueNoObsidianOrFinalLayerInAreaMultipliers; // Be sure not to multiply by area multipliers here
        double layerCoins = dirtLayerLogic.moneyRawValueNoObsidianOrFinalLayerInAreaMultipliers; // And here
        double dps = mPlayer.dps;
        var numLayers = seconds / (layerMaxHp / dps + 0.8f);
        return Math.Round(numLayers * layerCoins);
    }

    /// <summary>
    /// Every call counts toward this second's taps, even during a layer transition. The sound needs
    /// playSound and enough frames since the last one. Crits are rolled from CriticalChance, and
    /// damage numbers appear 50 units above the tap, or above the auto click point for auto clicks.
    /// During a transition only the number is shown; no damage is dealt and the HP display is not
    /// refreshed here. Otherwise the display is refreshed right after the hit, without waiting for
    /// the 0.1 s refresh.
    /// </summary>
    private void HandleClick(bool isAutoClick, Vector3 worldPosition, bool playSound = true)
    {
        if (mErrorHandler.errorOccurred) {
            return;
        }

        mClicksThisSecond++;

        if (playSound) {
            if (Time.frameCount >= mFrameCountWhenClickSoundLastPlayed + mMinNumFramesBeforeAllowingDirtHitSound) {
                SoundEffect.Play("dirt_hit_1");
                mFrameCountWhenClickSoundLastPlayed = Time.frameCount;
            }
        }


        // Determine if Crit Hit
        bool crit = Helpers.ChanceRoll(mPlayer.ReadStat(PlayerStatType.CriticalChance));
        
        float numberPosX = 0;
        float numberPosY = 0;
        // Automatic clicks don't have coordinates
        if (isAutoClick) {
            numberPosX = mAutoClickX;
            numberPosY = mAutoClickY;
        } else {
            numberPosX = worldPosition.x;
            numberPosY = worldPosition.y;
        }
        if (isoTileHandler.dirtLayerBeingDestroyed) {
            // Only show the damage number during the transition
            DamageNumber number = damageNumberPrefab.Spawn(numberLabelsParent);
            number.Init(crit ? mPlayer.criticalClickDamage : mPlayer.clickDamage, numberPosX, numberPosY + DAMAGE_NUMBER_OFFSET_Y, crit);
            return;
        } else {
            if (crit) {
                // Deal Damage
                DamageBlock(mPlayer.criticalClickDamage);

                // Damage Number
                DamageNumber number = damageNumberPrefab.Spawn(numberLabelsParent);
                number.Init(mPlayer.criticalClickDamage,  numberPosX, numberPosY + DAMAGE_NUMBER_OFFSET_Y, true);
            } else {
                // Deal Damage
                DamageBlock(mPlayer.clickDamage);

                // Damage Number
                DamageNumber number = damageNumberPrefab.Spawn(numberLabelsParent);
                number.Init(mPlayer.clickDamage, numberPosX, numberPosY + DAMAGE_NUMBER_OFFSET_Y, false);
            }
        }

        // UPDATE BLOCK HP WHEN TAPPING
        dirtLayerLogic.RefreshUi();
    }

    public Player player { get { return mPlayer; } }

    public GameHud gameHud { get { return mGameHud; } }

    public BuildingManager buildingManager { get { return mBuildingManager; } }
    public AdOfferManager adOfferManager { get { return mAdOfferManager; } }
    public PlanetTimeline planetTimeline { get { return mPlanetTimeline; } }
    public BossManager bossManager { get { return mBossManager; } }

    public EarthwormManager earthwormManager { get { return mDirtTopArea.earthwormManager; } }
    public int curLayerId { get { return mCurPlanetData.curLayerId; } }

    // Quantity
    public int buyQuantityAmount { get { return mBuyQuantityTypes[s_BuyQuantityTypeIndex]; } }
    /// <summary>
    /// Cycles through 1, 10, 25, 100 and -1, where -1 means buy the maximum. Example: from index 4
    /// (-1) the next call wraps to index 0 and returns 1, and the event fires with the same value.
    /// </summary>
    public int IncrementBuyQuantityType() {
        s_BuyQuantityTypeIndex++;
        if (s_BuyQuantityTypeIndex >= mBuyQuantityTypes.Count) {
            s_BuyQuantityTypeIndex = 0; // loop
        }

        if (OnBuyQuantityModified != null)
            OnBuyQuantityModified(buyQuantityAmount);

        return buyQuantityAmount;
    }

    /// <summary>
    /// When a layer is mid-destruction the kill is queued for the next live layer; otherwise it
    /// applies now.
    /// </summary>
    public void InstantKillLayer()
    {
        if (isoTileHandler.dirtLayerBeingDestroyed) // Wait for next layer then do this
        {
            mNumInstantKillLayersPending++;
        }
        else
        {
            ApplyInstantKillLayer();
        }
    }

    /// <summary>
    /// Deals maxHp + 1 through DamageBlock, so the layer breaks even at full health, and shows that
    /// number as a crit above the auto click point. Ignored once the planet is complete.
    /// </summary>
    private void ApplyInstantKillLayer()
    {
        if (mCurPlanetData.currentlyComplete)
        {
            return;
        }

        SoundEffect.Play("dirt_hit_1");

        // Add one to make sure there is always enough damage to destroy the layer
        double totalDamageNeeded = dirtLayerLogic.maxHp + 1;

        DamageBlock(totalDamageNeeded);

        // Damage Number
        DamageNumber number = damageNumberPrefab.Spawn(numberLabelsParent);
        number.Init(totalDamageNeeded, mAutoClickX, mAutoClickY + DAMAGE_NUMBER_OFFSET_Y, true);
    }

    public bool isChangingScenes {
        get { return mIsChangingScenes; }
    }

    /// <summary>
    /// Accumulates frame time. Once it reaches a second, the actual total, for example 1.016 s, is
    /// added to play time. The second's taps and damage are then flushed into their lifetime,
    /// current-prestige and maximum stats, and all three values restart at zero.
    /// </summary>
    private void HandleSecondTimer() 
    {
        mOneSecondCurTimeS += Time.deltaTime;

        if (mOneSecondCurTimeS >= 1) 
        {
            mPlayerDataManager.ModifyPlayTime(mOneSecondCurTimeS);

            if (mClicksThisSecond > 0) {
                mPlayerDataManager.ModifyStatIfLarger(GameStatType.MAX_TAPS_IN_ONE_SECOND, mClicksThisSecond);
                mPlayerDataManager.ModifyStat(GameStatType.TAPS, mClicksThisSecond);
                mPlayerDataManager.ModifyStat(GameStatType.CUR_GAME_TAPS, mClicksThisSecond); // Reset each prestige
            }
            if (mDamageThisSecond > 0) {
                mPlayerDataManager.ModifyStatIfLarger(GameStatType.MAX_DAMAGE_IN_ONE_SECOND, mDamageThisSecond);
                mPlayerDataManager.ModifyStat(GameStatType.DAMAGE_DEALT, mDamageThisSecond);
                mPlayerDataManager.ModifyStat(GameStatType.CUR_GAME_DAMAGE_DEALT, mDamageThisSecond); // Reset each prestige
            }

            mOneSecondCurTimeS = 0;
            mDamageThisSecond = 0;
            mClicksThisSecond = 0;
        }
    }

    /// <summary>
    /// Three timers run here. The HP refresh subtracts its interval to keep a steady 0.1 s pace.
    /// The sleep click allowance refills every 5 s to 2, or to 5 with the turbo tapper pack. The
    /// idle timer puts the hero to sleep after 30 s, counts the event and calls
    /// TriggerDiggerDamageMultiplierModified on the Player, as waking does.
    /// </summary>
    private void UpdateDigAndSleep()
    {
        mUpdateBlockHpCurTimeS += Time.deltaTime;
        if (mUpdateBlockHpCurTimeS >= BLOCK_HP_UPDATE_INTERVAL_SECONDS) {
            dirtLayerLogic.RefreshUi();
            mUpdateBlockHpCurTimeS -= BLOCK_HP_UPDATE_INTERVAL_SECONDS;
        }


        mCurSleepClickResetTimerS += Time.deltaTime;
        if (mCurSleepClickResetTimerS >= SLEEP_CLICKS_REFILL_TIMER_DURATION) {
            mCurSleepClickResetTimerS = 0;
            mSleepClicksRemaining = BASE_NUM_ALLOWED_SLEEP_CLICKS;
            if (mPlayerDataManager.turboTapperPackPurchased) {
                mSleepClicksRemaining += 3;
            }
        }

        //
        if (!s_HeroSleeping) {
            mTimeSinceClickS += Time.deltaTime;
            if (mTimeSinceClickS >= HERO_SLEEP_TIME) {
                mDirtTopArea.hero.PlaySleepAnimation();
                s_HeroSleeping = true;
                Singleton<PlayerDataManager>.Instance.ModifyStat(GameStatType.NUM_TIMES_PROSPECTOR_FELL_ASLEEP, 1);
                mPlayer.TriggerDiggerDamageMultiplierModified();
            }
        }
    }

    /// <summary>
    /// New touches inside mTouchAreaBounds become real taps. With the turbo tapper pack, a new tap
    /// enables swipe auto clicking, held or moving touches inside the area update its position, and
    /// it is turned off when no touch lies inside the area.
    /// </summary>
    private void HandleStomps()
    {
        int touchCount = Input.touchCount;

        int validTouchCount = 0;
        for (int i=0; i < touchCount; i++) {
            // Any open popup, dialog, callout or error stops touch handling for the rest of this
            // frame, and with the pack it also turns swipe auto clicking off.
            if (mPopupManager.isPopupShowing || mDialogManager.dialogIsShowing || mCalloutManager.calloutIsShowing || mErrorHandler.errorOccurred) {
                if (Singleton<PlayerDataManager>.Instance.turboTapperPackPurchased) {
                    mSwipeAutoClickEnabled = false;
                }
                break;
            }
            Touch touch = Input.GetTouch(i);

            if (touch.phase == TouchPhase.Began) {
                Vector3 touchWorldPosition = mGameCamera.ScreenToWorldPoint(touch.position);
                if (mTouchAreaBounds.Contains(touchWorldPosition)) {
                    ProcessRealClickOrTouch(touchWorldPosition, (int)mPlayer.ReadStat(PlayerStatType.NumTapsPerActualTap));
                    validTouchCount++;

                    if (Singleton<PlayerDataManager>.Instance.turboTapperPackPurchased) {
                        mSwipeAutoClickEnabled = true;
                    }
                }
            } else if (Singleton<PlayerDataManager>.Instance.turboTapperPackPurchased) {
                // Only held or moving touches update the swipe position; a new touch does not, so
                // the first swipe auto click after it uses the stored position.
                if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
                    Vector3 touchWorldPosition = mGameCamera.ScreenToWorldPoint(touch.position);
                    if (mTouchAreaBounds.Contains(touchWorldPosition)) {
                        validTouchCount++;
                        mSwipeAutoClickWorldPosition = touchWorldPosition;
                    }
                }
            }
        }

        if (Singleton<PlayerDataManager>.Instance.turboTapperPackPurchased) {
            if (touchCount == 0 || validTouchCount == 0) {
                if (mSwipeAutoClickEnabled) {
                    mSwipeAutoClickEnabled = false;
                }
            }
        }
    }

    /// <summary>
    /// While a layer is live and the planet is not complete, each frame applies one queued instant
    /// kill or deals dps times frame time; 50 dps over 0.02 s deals 1.0. Either way the frame is
    /// added to the layer timer. During a transition that is not a fast dig, it updates the dirt
    /// top area's sorting orders instead.
    /// </summary>
    private void HandleClickingAndDamaging()
    {
        if (!isoTileHandler.dirtLayerBeingDestroyed)
        {
            if (!mCurPlanetData.currentlyComplete)
            {
				if (mNumInstantKillLayersPending > 0) {
					ApplyInstantKillLayer();
					mNumInstantKillLayersPending--;
				} else {
					DamageBlock(mPlayer.dps * Time.deltaTime);
				}

				mTimeToDestroyLayer += Time.deltaTime;
            }
        }
        else if (!isoTileHandler.diggingFast) {
            // Update sorting layers
            mDirtTopArea.UpdateSortingOrders();
        }
    }

    #region Save Timers
    /// <summary>
    /// Calls SaveData(false) every 120 s of frame time. During the big bang the save is skipped but
    /// the timer still restarts, so the next attempt is another 120 s away.
    /// </summary>
    private void UpdateSaveTimers()
    {
        mTimeSinceLastSaveS += Time.deltaTime;

        if (mTimeSinceLastSaveS >= SECONDS_BETWEEN_AUTO_GAME_SAVES)
        {
            mTimeSinceLastSaveS = 0.0f;

            if (!mPlayingBigBangAnimation)
            {
                Singleton<PlayerDataManager>.Instance.SaveData(false);
            }
        }
    }
    #endregion

    
    private void OnDestroy() {
    }
}
