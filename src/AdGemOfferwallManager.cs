/*
 * Wraps the AdGem offerwall. Start configures the AdGem SDK, installs the close and reward
 * callbacks, and reads a remote settings flag that gates availability. That flag is read again on
 * every settings update while the object is enabled. ShowOfferwall pauses all game audio before
 * opening the wall and tells its callback whether the wall opened. Closing the wall resumes audio
 * and raises OnOfferwallClosed, and reward callbacks award diamonds to the player.
 */
using AdGemUnity;
using System;
using UnityEngine;

public class AdGemOfferwallManager : PersistentSingleton<AdGemOfferwallManager> {
	private const string AD_GEM_ENABLED_REMOTE_SETTINGS_VALUE_NAME = "AdGemEnabled";

	public delegate void OfferwallClosed();
	public delegate void OfferwallShownDelegate(bool shown);

	public static event OfferwallClosed OnOfferwallClosed;

	/// <summary>
	/// Mirrors the remote flag. It stays false until Start or a settings update reads it, and it is
	/// also false when the key is absent.
	/// </summary>
	private bool mAdGemEnabled;

	private void OnEnable() {
		RemoteSettings.Updated += HandleRemoteSettingsUpdated;
		PlayerDataManager.OnApplicationResumed += HandleApplicationResumed;
	}

	private void OnDisable() {
		RemoteSettings.Updated -= HandleRemoteSettingsUpdated;
		PlayerDataManager.OnApplicationResumed -= HandleApplicationResumed;
	}

	private void HandleOfferwallClosed() {
		UnmuteAudio();
		if (OnOfferwallClosed != null) {
			OnOfferwallClosed();
		}
	}

	/// <summary>
	/// Amounts of zero or less are ignored, so only positive rewards reach the player data.
	/// </summary>
	private void HandleOfferwallRewardReceived(int diamondsToAward) {
		if (diamondsToAward > 0) {
			Session.Log("AdGemOfferwallManager.HandleOfferwallRewardReceived awarding {0} diamonds to player", diamondsToAward);
			Singleton<PlayerDataManager>.Instance.AwardDiamonds(diamondsToAward, true);
		}
	}

	private void HandleRemoteSettingsUpdated() {
		mAdGemEnabled = RemoteSettings.GetBool(AD_GEM_ENABLED_REMOTE_SETTINGS_VALUE_NAME, false);
	}

	private void Start() {
		Session.Log("AdGemOfferwallManager.Start");

		AdGem.alwaysOpenAppStoreInBrowser = true;
		AdGem.loadOfferWallBeforeShowing = false;
		AdGem.offerWallClosed = HandleOfferwallClosed;
		AdGem.offerWallRewardReceived = HandleOfferwallRewardReceived;

		mAdGemEnabled = RemoteSettings.GetBool(AD_GEM_ENABLED_REMOTE_SETTINGS_VALUE_NAME, false);
	}

	public void HandleApplicationResumed(float elapsedTimeS, DateTime curDateTime) {
	}

	public void ShowOfferwall(OfferwallShownDelegate onOfferwallShownCB) {
		if (AdGem.offerWallReady) {
			MuteAudio();
			AdGem.showOfferWall();
			if (onOfferwallShownCB != null) {
				onOfferwallShownCB(true);
			}
		} else {
			if (onOfferwallShownCB != null) {
				onOfferwallShownCB(false);
			}
		}
	}

	private void MuteAudio() {
		AudioListener.pause = true;
	}

	private void UnmuteAudio() {
		AudioListener.pause = false;
	}

	/// <summary>
	/// True only when remote settings enable AdGem and the SDK reports the wall loaded.
	/// ShowOfferwall itself checks only the loaded state, not the flag.
	/// </summary>
	public bool adGemAvailable { get { return mAdGemEnabled && AdGem.offerWallReady; } }
}
