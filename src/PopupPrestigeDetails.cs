/*
 * Shows what a prestige would yield: pending fossils, fossil totals and the hero damage multiplier
 * before and after, for both a normal prestige and a diamond-paid double-fossil prestige.
 * RefreshUi recomputes every label from PlayerDataManager and the ClickGame player. It runs from
 * SetData and again whenever the fossil, diamond or damage-multiplier events subscribed in
 * OnEnable fire. The yes button dismisses the popup and calls Prestige(false). The double button
 * first checks the diamond balance, then either offers the diamond store or opens a currency
 * confirmation whose yes callback spends the diamonds and calls Prestige(true).
 */
using UnityEngine;

using TMPro;

public class PopupPrestigeDetails : PopupBase {
	public tk2dUIItem yesButton;
	public tk2dUIItem yesButtonDoubleFossils;
	public tk2dUIItem closeButton;

	public TextMeshPro doubleFossilsButtonDiamondLabel;

	public TextMeshPro playerFossilsLabel;
	public TextMeshPro playerDiamondsLabel;
	public TextMeshPro numTimesPrestigedLabel;
	public TextMeshPro pendingFossilCountLabel;
	/// <summary>
	/// Labels ending in 2 show the double-fossil column; the unsuffixed ones show the normal
	/// prestige.
	/// </summary>
	public TextMeshPro pendingFossilCountLabel2;
	public TextMeshPro totalFossilsAfterPrestigeLabel;
	public TextMeshPro totalFossilsAfterPrestigeLabel2;
	public TextMeshPro damageBonusPerFossilLabel;
	public TextMeshPro damageBonusPerFossilLabel2;
	public TextMeshPro totalDamageIncreaseBeforePrestigeLabel;
	public TextMeshPro totalDamageIncreaseBeforePrestigeLabel2;
	public TextMeshPro totalDamageIncreaseAfterPrestigeLabel;
	public TextMeshPro totalDamageIncreaseAfterPrestigeLabel2;
	public TextMeshPro descriptionLabel;


	//
	// Unity Methods
	//

	private void OnEnable() {
		closeButton.OnClick += HandleCloseClicked;
		yesButton.OnClick += HandleYesClicked;
		yesButtonDoubleFossils.OnClick += HandleYesDoubleFossilsClicked;

		// These are static events, so they are removed again in OnDisable to stop them from
		// calling into a disabled popup.
		PlayerDataManager.OnFossilsModified += HandleFossilsModified;
		PlayerDataManager.OnDiamondsModified += HandleDiamondsModified;
		Player.OnHeroDamageMultiplierModified += HandleHeroDamageMultiplierModified;
	}

	private void OnDisable() {
		closeButton.OnClick -= HandleCloseClicked;
		yesButton.OnClick -= HandleYesClicked;
		yesButtonDoubleFossils.OnClick -= HandleYesDoubleFossilsClicked;

		PlayerDataManager.OnFossilsModified -= HandleFossilsModified;
		PlayerDataManager.OnDiamondsModified -= HandleDiamondsModified;
		Player.OnHeroDamageMultiplierModified -= HandleHeroDamageMultiplierModified;
	}

	private void HandleCloseClicked() {
		Singleton<PopupManager>.Instance.DismissPopup();
	}

	private void HandleYesClicked() {
		// Do the prestige
		Singleton<PopupManager>.Instance.DismissPopup();
		if (Constants.LOG_ANALYTICS) {
			Singleton<AnalyticsManager>.Instance.LogPlayerPrestiged();
		}
		Singleton<ClickGame>.Instance.Prestige(false);
	}

	private void HandleYesDoubleFossilsClicked() {
		// Check diamonds are available
		if (Singleton<PlayerDataManager>.Instance.curDiamonds < doubleFossilsDiamondCost) {
			// There are too few diamonds, so the dialog offers the diamond store through
			// ShowDiamondStorePopupCB. The return below skips the confirmation and the purchase.
			DialogDataYesNo dialogData = new DialogDataYesNo(
				L.Get("DialogNotEnoughDiamondsTitle"),
				L.Get("DialogNotEnoughDiamonds"),
				null,
				ShowDiamondStorePopupCB,
				L.Get("ButtonNo"),
				L.Get("ButtonYes"),
				UiTransitionType.Grow
			);
			Singleton<ModalDialogManager>.Instance.ShowDialog<DialogYesNo>("Not enough diamonds", dialogData, true, 0.7f);
			SoundEffect.Play("purchase_not_enough_money");
			return;
		}

		// From here the player can afford the cost, and the confirmation shows the pending fossils
		// alongside twice that amount.
		SoundEffect.Play("button_click");

		// Diamonds are available. Confirm with user about paying with diamonds
		string dialogBody = L.Get("PrestigeDetailsDoubleFossilsConfirmation").Replace(
			"[original]",
			Singleton<PlayerDataManager>.Instance.curPendingPrestigeFossils.SpecialFormat()
		).Replace(
			"[double]",
			(Singleton<PlayerDataManager>.Instance.curPendingPrestigeFossils * 2).SpecialFormat()
		);

		// The no callback is empty. DoubleFossilsYesClickedCB is the only path that spends the
		// diamonds.
		DialogDataYesNoCurrency confirmDialogData = new DialogDataYesNoCurrency(
			ItemDropType.DIAMOND,
			doubleFossilsDiamondCost,
			dialogBody,
			delegate { },
			DoubleFossilsYesClickedCB,
			L.Get("ButtonNo"),
			L.Get("ButtonYes"),
			UiTransitionType.Grow
		);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogYesNoCurrency>("Confirming pay for double fossils on Big Bang", confirmDialogData, true, 0.7f);
	}


	/// <summary>
	/// Closes the modal dialog, dismisses this prestige popup, then pushes the diamond store onto
	/// the popup stack.
	/// </summary>
	private void ShowDiamondStorePopupCB() {
		Singleton<ModalDialogManager>.Instance.CloseDialog();
		// Auto-dismiss the popup
		Singleton<PopupManager>.Instance.DismissPopup();
		// Take the user to the diamond store so they can purchase more!
		PopupDataDiamondStore popupData = new PopupDataDiamondStore(UiTransitionType.None);
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupDiamondStore>(popupData, true, 0.8f);
	}


	/// <summary>
	/// Read fresh from diamond boost def 0 on every access, so the balance check, the cost label
	/// and the spend all use the same current value.
	/// </summary>
	private int doubleFossilsDiamondCost {
		get {
			return Singleton<DefDataManager>.Instance.GetDiamondBoostDef(0).diamondCost;
		}
	}

	/// <summary>
	/// Spends the diamonds first, then logs the cost and the current pending fossil count before
	/// Prestige(true) is called.
	/// </summary>
	private void DoubleFossilsYesClickedCB() {
		Singleton<PlayerDataManager>.Instance.SpendDiamonds(doubleFossilsDiamondCost);
		Singleton<PopupManager>.Instance.DismissPopup();

		// Log the IAP
		if (Constants.LOG_ANALYTICS) {
			Singleton<AnalyticsManager>.Instance.LogPlayerPrestiged();
			Singleton<AnalyticsManager>.Instance.LogPayForDoubleFossilsOnBigBang(doubleFossilsDiamondCost, Singleton<PlayerDataManager>.Instance.curPendingPrestigeFossils);
		}

		Singleton<ClickGame>.Instance.Prestige(true);
	}





	private void HandleFossilsModified() {
		RefreshUi();
	}

	/// <summary>
	/// Both arguments are ignored; any diamond change triggers a full refresh.
	/// </summary>
	private void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds) {
		RefreshUi();
	}

	private void HandleHeroDamageMultiplierModified() {
		RefreshUi();
	}




	public override void SetData(IGuiData thePopupData) {
		base.SetData(thePopupData);

		// The description text depends on whether the lunar store flag is set.
		if (Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_LUNAR_STORE)) {
			descriptionLabel.text = L.Get("PrestigeDetailsDescLunarStoreUnlocked");
		} else {
			descriptionLabel.text = L.Get("PrestigeDetailsDesc");
		}

		RefreshUi();
	}

	private void RefreshUi() {
		Player playerState = Singleton<ClickGame>.Instance.player;
		PlayerDataManager pdm = Singleton<PlayerDataManager>.Instance;
		double pendingFossils = pdm.curPendingPrestigeFossils;
		// The doubled payout shown in the "2" column; 150 pending fossils become 300.
		double pendingFossilsDouble = pendingFossils * 2f;


		// Fossils and diamonds
		playerFossilsLabel.text = L.Get("HudFossils")
			.Replace("[current]", pdm.curFossils.SpecialFormat())
			.Replace("[prestige]", pendingFossils.SpecialFormat());
		playerDiamondsLabel.text = pdm.curDiamonds.ToString();
		

		// Num times prestiged counter
		numTimesPrestigedLabel.text = L.Get("PrestigeDetailsNumTimesPrestiged").Replace("[num]", GameStatTypeWrapper.FormatValueForDisplay(GameStatType.NUM_TIMES_PRESTIGED, pdm.ReadStat(GameStatType.NUM_TIMES_PRESTIGED)));

		// Total damage multipliers (ignore multipliers from relics and stuff)
		double curTotalHeroDamageMultiplier = 1f + (pdm.curFossils * (playerState.totalFossilDamageBonusPercent / 100d));
		// Each multiplier is 1 + fossils × bonus% / 100. With 100 current fossils at a 10% bonus,
		// the value before prestige is 11. Adding 50 pending fossils gives 16, and adding the
		// doubled 100 gives 21.
		double prestigeDamageMultiplier = 1f + ((pendingFossils + pdm.curFossils) * (playerState.totalFossilDamageBonusPercent / 100d));
		double prestigeDamageMultiplierDouble = 1f + ((pendingFossilsDouble + pdm.curFossils) * (playerState.totalFossilDamageBonusPercent / 100d));


		// Prestige rewards
		pendingFossilCountLabel.text = pendingFossils.SpecialFormat();
		pendingFossilCountLabel2.text = pendingFossilsDouble.SpecialFormat();
		totalFossilsAfterPrestigeLabel.text = (pdm.curFossils + pendingFossils).SpecialFormat();
		totalFossilsAfterPrestigeLabel2.text = (pdm.curFossils + pendingFossilsDouble).SpecialFormat();
		damageBonusPerFossilLabel.text = L.Get("PrestigeDetailsDamageBonusPerFossilValue").Replace("[value]", playerState.totalFossilDamageBonusPercent.ToString("0.##"));
		damageBonusPerFossilLabel2.text = L.Get("PrestigeDetailsDamageBonusPerFossilValue").Replace("[value]", playerState.totalFossilDamageBonusPercent.ToString("0.##"));

		// Values below 1000 get two decimals, so 11 shows as "11.00". Larger values use the "0,0"
		// format, a group-separated whole number, so 12345.6 shows as "12,346".
		if (curTotalHeroDamageMultiplier < 1000d) {
			totalDamageIncreaseBeforePrestigeLabel.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", curTotalHeroDamageMultiplier.ToString("0.00"));
			totalDamageIncreaseBeforePrestigeLabel2.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", curTotalHeroDamageMultiplier.ToString("0.00"));
		} else {
			totalDamageIncreaseBeforePrestigeLabel.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", curTotalHeroDamageMultiplier.ToString("0,0"));
			totalDamageIncreaseBeforePrestigeLabel2.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", curTotalHeroDamageMultiplier.ToString("0,0"));
		}

		// Same formatting threshold, applied to the normal post-prestige multiplier.
		if (prestigeDamageMultiplier < 1000d) {
			totalDamageIncreaseAfterPrestigeLabel.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", prestigeDamageMultiplier.ToString("0.00"));
		} else {
			totalDamageIncreaseAfterPrestigeLabel.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", prestigeDamageMultiplier.ToString("0,0"));
		}

		// Same formatting threshold, applied to the doubled post-prestige multiplier.
		if (prestigeDamageMultiplierDouble < 1000d) {
			totalDamageIncreaseAfterPrestigeLabel2.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", prestigeDamageMultiplierDouble.ToString("0.00"));
		} else {
			totalDamageIncreaseAfterPrestigeLabel2.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", prestigeDamageMultiplierDouble.ToString("0,0"));
		}


		// Update buy buttons
		doubleFossilsButtonDiamondLabel.text = doubleFossilsDiamondCost.ToString();
	}


	private void Update() {
		// Popup Back Button
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// As in the other popups, Escape is ignored while a modal dialog or callout is
			// showing.
			if (!Singleton<ModalDialogManager>.Instance.dialogIsShowing && !Singleton<CalloutManager>.Instance.calloutIsShowing) {
				HandleCloseClicked();
			}
		}
	}




	protected override void OnDestroy() {
		base.OnDestroy();
	}
}
