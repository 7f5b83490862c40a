/*
 * Shows how far the player has dug through a planet and lets them pick another planet to travel
 * to. SetData must run first: it caches the ClickGame instance, derives the progress indicator's Y
 * range from the tunnel overlay sprite's height, builds the list of planets other than the
 * player's active one and draws everything once. RefreshUi turns the current layer into a 0–1
 * fraction of the diggable layers and uses it to clip the overlay, place the indicator and write
 * the depth text. Update re-runs RefreshUi at most once a second, and only when the layer has
 * changed. The previous and next buttons move an index through the other-planet list, and the
 * travel button changes to the planet at that index.
 */
using UnityEngine;

public class PopupPlanetProgress : PopupBase {
	/// <summary>
	/// Added to the player-best label's interpolated Y so it sits that many units above the point
	/// it marks.
	/// </summary>
	private const float PLAYER_BEST_LABEL_OFFSET_Y = 7f;

	public tk2dUIItem closeButton;

	public tk2dSprite planetSprite;
	public tk2dClippedSprite tunnelOverlaySprite;
	public GameObject progressIndicator;

	public TMPro.TextMeshPro headingLabel;
	public TMPro.TextMeshPro progressIndicatorLabel;
	public TMPro.TextMeshPro playerBestLabel;

	public tk2dUIItem buttonTravelToPlanetUiItem;
	public UpDownDisabledButton buttonTravelToPlanetUpDownDisabledButton;
	public TMPro.TextMeshPro travelToPlanetButtonLabel;
	public tk2dSprite planetIconSprite;

	public tk2dUIItem buttonPreviousPlanetUiItem;
	public tk2dUIItem buttonNextPlanetUiItem;
	public UpDownDisabledButton buttonPreviousPlanetUpDownDisabledButton;
	public UpDownDisabledButton buttonNextPlanetUpDownDisabledButton;


	/// <summary>
	/// Set from the popup data; it drives the planet sprites, the heading and the player-best
	/// value.
	/// </summary>
	private DefPlanet mActivePlanetDef;
	private DefPlanet mCurSelectedPlanetDef;
	private DataPlanet mCurSelectedPlanetData;

	/// <summary>
	/// Index into mOtherPlanetDefs. UpdateTravelToPlanetButton disables the previous button at 0
	/// and the next button at Count - 1.
	/// </summary>
	private int mCurPlanetDefsListIndex;
	private System.Collections.Generic.List<DefPlanet> mOtherPlanetDefs;

	/// <summary>
	/// Untrimmed overlay height; it sets both the indicator's top Y and the length of its travel.
	/// </summary>
	private float mTunnelOverlaySpriteHeight;
	private float mProgressIndicatorMaxY;
	private float mProgressIndicatorMinY;
	private float mPlayerBestIndicatorMaxY;
	private float mPlayerBestIndicatorMinY;

	/// <summary>
	/// Seconds accumulated toward Update's once-per-second layer check.
	/// </summary>
	private float mCurTimeS;
	/// <summary>
	/// Layer shown by the last refresh; Update compares it with the live layer to detect a change.
	/// </summary>
	private int mPrevLayerId;
	private bool mShowPlayerBest = false;

	private ClickGame mClickGame;



	//
	// Unity Methods
	//

	private void OnEnable() {
		// Paired with the removals in OnDisable, so handlers are attached only while the popup is
		// enabled.
		closeButton.OnClick += HandleCloseClicked;
		buttonTravelToPlanetUiItem.OnClick += HandleTravelToPlanetButtonClicked;
		buttonPreviousPlanetUiItem.OnClick += HandlePreviousPlanetButtonClicked;
		buttonNextPlanetUiItem.OnClick += HandleNextPlanetButtonClicked;
	}

	private void OnDisable() {
		closeButton.OnClick -= HandleCloseClicked;
		buttonTravelToPlanetUiItem.OnClick -= HandleTravelToPlanetButtonClicked;
		buttonPreviousPlanetUiItem.OnClick -= HandlePreviousPlanetButtonClicked;
		buttonNextPlanetUiItem.OnClick -= HandleNextPlanetButtonClicked;
	}

	private void HandleCloseClicked() {
		Singleton<PopupManager>.Instance.DismissPopup();
	}

	private void HandleTravelToPlanetButtonClicked() {
		Singleton<PopupManager>.Instance.DismissPopup();
		DefPlanet targetPlanetDef = mOtherPlanetDefs[mCurPlanetDefsListIndex];
		Singleton<ClickGame>.Instance.ChangePlanet(targetPlanetDef.defId);
	}

	private void HandlePreviousPlanetButtonClicked() {
		mCurPlanetDefsListIndex--;
		UpdateTravelToPlanetButton();
	}

	private void HandleNextPlanetButtonClicked() {
		mCurPlanetDefsListIndex++;
		UpdateTravelToPlanetButton();
	}

	private void UpdateTravelToPlanetButton() {
		// Update controls

		buttonPreviousPlanetUpDownDisabledButton.disabled = (mCurPlanetDefsListIndex == 0);
		buttonNextPlanetUpDownDisabledButton.disabled = (mCurPlanetDefsListIndex == mOtherPlanetDefs.Count - 1);


		// The icon and the travel label both follow the planet at the current index.
		DefPlanet visiblePlanetDef = mOtherPlanetDefs[mCurPlanetDefsListIndex];

		planetIconSprite.SetSprite(visiblePlanetDef.hudIconSpriteName);

		if (visiblePlanetDef.planetData.isUnlocked) {
			travelToPlanetButtonLabel.text = L.Get("ButtonTravelToPlanetUnlocked").Replace("[planet]", visiblePlanetDef.planetName);
			buttonTravelToPlanetUpDownDisabledButton.disabled = false;
		} else {
			// A locked planet's label is built from the planet whose defId is one lower: its
			// regionToUnlockNextPlanet and name fill [region] and [origin]. For example, a locked
			// planet 3 reads both values from planet 2. This relies on defIds being consecutive.
			DefPlanet previousPlanetDef = Singleton<DefDataManager>.Instance.GetPlanetDef(visiblePlanetDef.defId - 1);
			travelToPlanetButtonLabel.text = L.Get("ButtonTravelToPlanetLocked").Replace("[region]", previousPlanetDef.regionToUnlockNextPlanet.ToString()).Replace("[origin]", previousPlanetDef.planetName).Replace("[destination]", visiblePlanetDef.planetName);
			buttonTravelToPlanetUpDownDisabledButton.disabled = true;
		}
	}


	public override void SetData(IGuiData thePopupData) {
		// Cached before anything else, because RefreshUi and UpdateDepthLabel read the layer
		// through this field.
		mClickGame = Singleton<ClickGame>.Instance;

		base.SetData(thePopupData);

		PopupDataPlanetProgress popupDataPlanetProgress = thePopupData as PopupDataPlanetProgress;

		// Get data out of the data object
		mActivePlanetDef = popupDataPlanetProgress.planetDef;

		// Get values to use in Update()
		mPrevLayerId = mClickGame.curLayerId;


		// Setup the sprites for this planet
		tk2dSpriteCollectionData spriteCollection = Singleton<SpriteCollectionManager>.Instance.GetSpriteCollection(SpriteCollectionType.Planet);
		// The sprite names embed the defId padded to two digits, so defId 3 looks up
		// "planet03_full_with_tunnel" and "planet03_tunnel_overlay".
		planetSprite.SetSprite(spriteCollection, spriteCollection.GetSpriteIdByName(string.Format("planet{0}_full_with_tunnel", mActivePlanetDef.defId.ToString("00"))));
		tunnelOverlaySprite.SetSprite(spriteCollection, spriteCollection.GetSpriteIdByName(string.Format("planet{0}_tunnel_overlay", mActivePlanetDef.defId.ToString("00"))));

		mTunnelOverlaySpriteHeight = tunnelOverlaySprite.GetSpriteHeightUntrimmed();

		// The indicator is first placed at the overlay's height and then read back as the top of
		// its range.
		progressIndicator.transform.SetLocalPositionY(mTunnelOverlaySpriteHeight);
		mProgressIndicatorMaxY = progressIndicator.transform.GetLocalPositionY();
		// The bottom of the range is one overlay height lower, plus 5. With a height of 200, the
		// top is 200 and the bottom is 5.
		mProgressIndicatorMinY = mProgressIndicatorMaxY - mTunnelOverlaySpriteHeight + 5f;
		mPlayerBestIndicatorMaxY = mProgressIndicatorMaxY;
		mPlayerBestIndicatorMinY = mPlayerBestIndicatorMaxY - mTunnelOverlaySpriteHeight + 5f;

		// Raises the overlay by half its height above the planet sprite's world Y.
		tunnelOverlaySprite.transform.SetPositionY(planetSprite.transform.GetPositionY() + (mTunnelOverlaySpriteHeight * 0.5f));


		// Setup the text
		headingLabel.text = L.Get("PlanetProgressHeading").Replace("[planet]", mActivePlanetDef.planetName);

		mShowPlayerBest = mActivePlanetDef.planetData.showYourBest;
		if (mShowPlayerBest) {
			playerBestLabel.gameObject.SetActive(true);
			playerBestLabel.text = L.Get("PlanetProgressPlayerBest");
		} else {
			playerBestLabel.gameObject.SetActive(false);
		}


		// The player's current planet, read from PlayerDataManager rather than from the popup
		// data, is left out of the travel list.
		int myPlanetDefId = Singleton<PlayerDataManager>.Instance.activePlanetDef.defId;

		// Add all the other planets to the list
		mOtherPlanetDefs = new System.Collections.Generic.List<DefPlanet>();
		foreach (DefPlanet planetDef in Singleton<DefDataManager>.Instance.GetPlanetDefs()) {
			if (planetDef.defId != myPlanetDefId) {
				mOtherPlanetDefs.Add(planetDef);
			}
		}

		// Each SetData starts the selector at the first other planet.
		mCurPlanetDefsListIndex = 0;
		UpdateTravelToPlanetButton();

		RefreshUi();
	}


	// Refreshes the entire screen
	private void RefreshUi() {
		// Planet I'm currently on
		float percentComplete = (float)mClickGame.curLayerId / (float)mClickGame.planetTimeline.numDiggableLayers;
		// The int-to-float casts avoid integer division. At layer 25 of 100, percentComplete is
		// 0.25 and the clip's top becomes 0.75, so the top quarter of the overlay is clipped away.
		tunnelOverlaySprite.clipTopRight = new Vector2(1f, 1f - percentComplete);
		// The Lerp runs from top to bottom, so the indicator falls as progress grows. With a top
		// of 200, a bottom of 5 and 0.25 progress, it lands at 151.25.
		progressIndicator.transform.SetLocalPositionY(Mathf.Lerp(mProgressIndicatorMaxY, mProgressIndicatorMinY, percentComplete));
		UpdateDepthLabel();


		// Player's best
		if (mShowPlayerBest) {
			// The stored best is on a 0–100 scale, so it is divided down to match percentComplete.
			float furthestPercentComplete = mActivePlanetDef.planetData.furthestPercentComplete / 100f;
			// The label follows whichever is deeper, the best or the current progress, so it never
			// sits above the current indicator.
			if (furthestPercentComplete > percentComplete) {
				playerBestLabel.transform.SetLocalPositionY(Mathf.Lerp(mPlayerBestIndicatorMaxY, mPlayerBestIndicatorMinY, furthestPercentComplete) + PLAYER_BEST_LABEL_OFFSET_Y);
			} else {
				playerBestLabel.transform.SetLocalPositionY(Mathf.Lerp(mPlayerBestIndicatorMaxY, mPlayerBestIndicatorMinY, percentComplete) + PLAYER_BEST_LABEL_OFFSET_Y);
			}
		}


		int myPlanetDefId = Singleton<PlayerDataManager>.Instance.activePlanetDef.defId;
	}




	private void UpdateDepthLabel() {
		int curLayerId = mClickGame.curLayerId;
		// Depth in meters is the layer times metersPerBlockRow, rounded; 12 rows at 2.5 meters
		// each gives 30.
		int curDepthM = Mathf.RoundToInt(curLayerId * Singleton<ClickGame>.Instance.planetTimeline.metersPerBlockRow);

		progressIndicatorLabel.text = L.Get("PlanetProgressDescription").Replace("[depth]", Helpers.GetFormattedDepth(curDepthM));
	}




	private void Update() {
		// Popup Back Button
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape closes the popup only when no modal dialog or callout is showing above it.
			if (!Singleton<ModalDialogManager>.Instance.dialogIsShowing && !Singleton<CalloutManager>.Instance.calloutIsShowing) {
				HandleCloseClicked();
			}
		}

		// Handle the timer
		mCurTimeS += Time.deltaTime;
		if (mCurTimeS >= 1f) {
			// Subtracting one instead of resetting to zero keeps the overshoot. A total of 1.02
			// leaves 0.02 toward the next tick.
			mCurTimeS--;
			// Do stuff every second

			// Detect if we turned to another layer - quickly refresh the popup
			if (mPrevLayerId != mClickGame.curLayerId) {
				RefreshUi();
				// Recorded after the refresh, so the next change is measured from the layer now on
				// screen.
				mPrevLayerId = mClickGame.curLayerId;
			}
		}
	}




	protected override void OnDestroy() {
		base.OnDestroy();
	}
}
