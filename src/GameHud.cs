/*
 * Ties the HUD's buttons to popups pushed onto the PopupManager stack and to actions on ClickGame
 * and PlayerDataManager. Awake picks which buttons start visible from the player's flags.
 * ClickGame can later reveal more through the public Show methods. OnEnable and OnDisable attach
 * and detach the same handlers as a pair, including ClickGame's static OnBuyQuantityModified
 * event. Start fills the buy quantity label from ClickGame's current value, so the label is right
 * before any change event arrives.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The game scene's HUD: the buttons that open the stores and popups, the pending away coins award
/// button, the buy quantity button, and the scrolling lists (artifacts, buildings, ad rewards) at
/// the bottom of the screen.
/// </summary>
public class GameHud : MonoBehaviour
{
	// The scrolling lists fill the bottom of the screen up to this part of its height.
	private const float SCROLLING_LISTS_HEIGHT_FRACTION = 0.45f;

	public tk2dUIItem diamondStoreButton;
	public tk2dUIItem lunarStoreButton;
	public tk2dUIItem martianStoreButton;
	public tk2dUIItem heroDetailsButton;
	public tk2dUIItem diggerDetailsButton;
	public tk2dUIItem planetProgressButton;
	public tk2dUIItem prestigeButton;
	public tk2dUIItem pendingCoinsAwardButton;
	public tk2dUIItem buyQuantityButton;
	public TextMeshPro buyQuantityLabel;

	public ArtifactsScrollingList artifactsList;
	public BuildingsScrollingList buildingsList;
	public AdRewardsScrollingList adRewardsList;

	private void Awake()
	{
		PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;

		// The store buttons stay hidden unless their flag is already set. ShowLunarStoreButton and
		// ShowMartianStoreButton reveal them later in the same session.
		lunarStoreButton.gameObject.SetActive(playerDataManager.FlagIsSet(FlagType.SHOW_LUNAR_STORE));
		martianStoreButton.gameObject.SetActive(playerDataManager.FlagIsSet(FlagType.SHOW_MARTIAN_STORE));
		// ClickGame shows it once it has worked out the coins earned while away.
		pendingCoinsAwardButton.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		diamondStoreButton.OnClick += HandleDiamondStoreButtonClicked;
		lunarStoreButton.OnClick += HandleLunarStoreButtonClicked;
		martianStoreButton.OnClick += HandleMartianStoreButtonClicked;
		heroDetailsButton.OnClick += HandleHeroDetailsButtonClicked;
		diggerDetailsButton.OnClick += HandleDiggerDetailsButtonClicked;
		planetProgressButton.OnClick += HandlePlanetProgressButtonClicked;
		prestigeButton.OnClick += HandlePrestigeButtonClicked;
		pendingCoinsAwardButton.OnClick += HandlePendingCoinsAwardButtonClicked;
		buyQuantityButton.OnClick += HandleBuyQuantityButtonClicked;
		// This is a static event, so it outlives this component. Removing the handler in OnDisable
		// stops it from calling into a HUD whose label is gone.
		ClickGame.OnBuyQuantityModified += HandleBuyQuantityModified;
	}

	private void OnDisable()
	{
		diamondStoreButton.OnClick -= HandleDiamondStoreButtonClicked;
		lunarStoreButton.OnClick -= HandleLunarStoreButtonClicked;
		martianStoreButton.OnClick -= HandleMartianStoreButtonClicked;
		heroDetailsButton.OnClick -= HandleHeroDetailsButtonClicked;
		diggerDetailsButton.OnClick -= HandleDiggerDetailsButtonClicked;
		planetProgressButton.OnClick -= HandlePlanetProgressButtonClicked;
		prestigeButton.OnClick -= HandlePrestigeButtonClicked;
		pendingCoinsAwardButton.OnClick -= HandlePendingCoinsAwardButtonClicked;
		buyQuantityButton.OnClick -= HandleBuyQuantityButtonClicked;
		ClickGame.OnBuyQuantityModified -= HandleBuyQuantityModified;
	}

	private void Start()
	{
		// Shows the value through the same handler the event uses. For example, -1 shows the
		// localized "HudBuyQuantityMax" text, and 10 shows "x10".
		HandleBuyQuantityModified(Singleton<ClickGame>.Instance.buyQuantityAmount);
	}

	//----------------------------------------------------------------------------------------------
	// Buttons
	//----------------------------------------------------------------------------------------------
	private void HandleDiamondStoreButtonClicked()
	{
		// Unlike the other popups, this one opens with no transition and passes an extra argument.
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupDiamondStore>(new PopupDataDiamondStore(UiTransitionType.None), true, 0.8f);
	}

	private void HandleLunarStoreButtonClicked()
	{
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupLunarStore>(new PopupDataLunarStore(UiTransitionType.Grow), true);
	}

	private void HandleMartianStoreButtonClicked()
	{
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupMartianStore>(new PopupDataMartianStore(UiTransitionType.Grow), true);
	}

	private void HandleHeroDetailsButtonClicked()
	{
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupHeroDetails>(new PopupDataHeroDetails(UiTransitionType.Grow), true);
	}

	private void HandleDiggerDetailsButtonClicked()
	{
		// Always shows the first digger def. Indexing 0 throws if there are no digger defs.
		DefDigger diggerDef = Singleton<DefDataManager>.Instance.GetDiggerDefs()[0];
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupDiggerDetails>(new PopupDataDiggerDetails(diggerDef, UiTransitionType.Grow), true);
	}

	private void HandlePlanetProgressButtonClicked()
	{
		// The planet is read at click time, so the popup follows whichever planet is active then.
		DefPlanet planetDef = Singleton<PlayerDataManager>.Instance.activePlanetDef;
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupPlanetProgress>(new PopupDataPlanetProgress(planetDef, UiTransitionType.Grow), true);
	}

	private void HandlePrestigeButtonClicked()
	{
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupPrestigeDetails>(new PopupDataPrestigeDetails(UiTransitionType.Grow), true);
	}

	private void HandlePendingCoinsAwardButtonClicked()
	{
		// The coins are awarded first, and then the button is hidden so a second tap cannot award
		// them again. It comes back only when ClickGame calls ShowPendingCoinsAwardButton(true).
		Singleton<PlayerDataManager>.Instance.AwardPendingAwayCoins();
		ShowPendingCoinsAwardButton(false);
	}

	private void HandleBuyQuantityButtonClicked()
	{
		// The label is not set here. It changes only when ClickGame raises OnBuyQuantityModified
		// and HandleBuyQuantityModified runs.
		Singleton<ClickGame>.Instance.IncrementBuyQuantityType();
	}

	private void HandleBuyQuantityModified(int buyQuantity)
	{
		// -1 = max
		buyQuantityLabel.text = buyQuantity == -1 ? L.Get("HudBuyQuantityMax") : "x" + buyQuantity;
	}

	//----------------------------------------------------------------------------------------------
	// Called by ClickGame
	//----------------------------------------------------------------------------------------------
	public void ShowLunarStoreButton()
	{
		lunarStoreButton.gameObject.SetActive(true);
	}

	public void ShowMartianStoreButton()
	{
		martianStoreButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Also called by the award handler above with false.
	/// </summary>
	public void ShowPendingCoinsAwardButton(bool show)
	{
		pendingCoinsAwardButton.gameObject.SetActive(show);
	}

	/// <summary>
	/// The away coins are paid by the award button itself; no popup is shown for them.
	/// </summary>
	public bool awayCoinsPopupShowing
	{
		// Always false, whatever the state of the award button.
		get { return false; }
	}

	/// <summary>
	/// World Y of the top of the scrolling lists; the dig area starts above it.
	/// </summary>
	public float scrollingListsTopY
	{
		// With a ScreenExtentsHeight of 10, this returns 10 * 0.45 = 4.5.
		get { return Helpers.ScreenExtentsHeight * SCROLLING_LISTS_HEIGHT_FRACTION; }
	}
}
