/*
 * Asks the player to accept the terms of use and privacy policy, keeping the yes button disabled
 * until the checkbox is on. Yes sets the accepted flag, passes consent to the ad mediation
 * manager, makes sure an AppsFlyer manager exists and then dismisses the popup. No only dismisses
 * it. Both raise the static OnPopupClosed event.
 */
using UnityEngine;

public class PopupPrivacyConfirmation : PopupBase {
	public tk2dUIItem noButton;
	public tk2dUIItem yesButton;
	public UpDownDisabledButton yesUpDownDisabledButton;
	public tk2dUIItem termsOfUseButton;
	public tk2dUIItem privacyPolicyButton;
	public tk2dUIToggleButton acceptButton;
	public TMPro.TextMeshPro messageLabel;
	public TMPro.TextMeshPro agreeButtonLabel;

	/// <summary>
	/// Set by the first yes or no click and never cleared, so a repeated click cannot dismiss twice
	/// or raise OnPopupClosed twice.
	/// </summary>
	private bool mDisableInput = false;




	//
	// Events
	//

	public delegate void PopupClosed();
	/// <summary>
	/// Static, so subscribers attach to the class rather than to one popup instance.
	/// </summary>
	public static event PopupClosed OnPopupClosed;




	//
	// Unity Methods
	//

	private void OnEnable() {
		noButton.OnClick += HandleNoClicked;
		yesButton.OnClick += HandleYesClicked;
		termsOfUseButton.OnClick += HandleTermsOfUseClicked;
		privacyPolicyButton.OnClick += HandlePrivacyPolicyClicked;
		acceptButton.OnToggle += AcceptButtonToggled;
	}

	private void OnDisable() {
		noButton.OnClick -= HandleNoClicked;
		yesButton.OnClick -= HandleYesClicked;
		termsOfUseButton.OnClick -= HandleTermsOfUseClicked;
		privacyPolicyButton.OnClick -= HandlePrivacyPolicyClicked;
		acceptButton.OnToggle -= AcceptButtonToggled;
	}

	private void HandleNoClicked() {
		if (mDisableInput) {
			return;
		}
		mDisableInput = true;

		Singleton<PopupManager>.Instance.DismissPopup();

		// Fire events
		if (OnPopupClosed != null) {
			OnPopupClosed();
		}
	}

	private void HandleYesClicked() {
		if (mDisableInput) {
			return;
		}
		mDisableInput = true;

		// Remember that they have accepted the privacy policy
		Singleton<PlayerDataManager>.Instance.SetFlag(FlagType.PRIVACY_POLICY_ACCEPTED);

		// Pass the consent on to the ad manager
		AdMediationManagerBase.manager.SetGdprCompliance();

		Helpers.CreateAppsFlyerManagerIfDoesNotExist("Creating AppsFlyerManager from PopupPrivacyConfirmation");


		Singleton<PopupManager>.Instance.DismissPopup();

		// Fire events
		if (OnPopupClosed != null) {
			OnPopupClosed();
		}
	}

	private void HandleTermsOfUseClicked() {
		Application.OpenURL(Constants.URL_EULA);
	}

	private void HandlePrivacyPolicyClicked() {
		Application.OpenURL(Constants.URL_PRIVACY_POLICY);
	}

	/// <summary>
	/// The checkbox state sets both whether yes is disabled and which agree label is shown.
	/// </summary>
	private void AcceptButtonToggled(tk2dUIToggleButton toggleButton) {
		if (toggleButton.IsOn) {
			yesUpDownDisabledButton.disabled = false;
			agreeButtonLabel.text = L.Get("PrivacyConfirmationAgreeAfterCheckboxChecked");
		} else {
			yesUpDownDisabledButton.disabled = true;
			agreeButtonLabel.text = L.Get("PrivacyConfirmationAgreeBeforeCheckboxChecked");
		}
	}


	public override void SetData(IGuiData thePopupData) {
		base.SetData(thePopupData);

		// Each SetData starts with yes disabled and the label shown before the checkbox is
		// checked.
		yesUpDownDisabledButton.disabled = true;
		agreeButtonLabel.text = L.Get("PrivacyConfirmationAgreeBeforeCheckboxChecked");
	}




	protected override void OnDestroy() {
		base.OnDestroy();
	}
}
