using System;

/// <summary>
/// What the game asks of the rewarded ad mediation (AdMediationManagerBase.manager).
/// </summary>
public interface IAdMediationManager
{
	void Init();
	void OnEnable();
	void OnDisable();
	void SetGdprCompliance();

	void PlayIncentivizedVideo(Action<bool> onAdFinishedCallback);
	void PlayIncentivizedVideo(RewardedAdType adType);
	bool isAdAvailable { get; }
	void ManualTriggerAdWatched();
	void NoAdsPackFakeAdFinished(Action<bool> onAdFinishedCallback);
}
