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
	void NoAdsPackFakeAdFinished(Action<bool> onAdFinishedCallback);
}
