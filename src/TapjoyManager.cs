using System;
using TapjoyUnity;

/// <summary>
/// Shows the Tapjoy offerwall when the SDK is connected and the placement has content, and grants
/// the currency earned there as diamonds.
/// </summary>
public class TapjoyManager : PersistentSingleton<TapjoyManager>
{
	private const string OFFERWALL_PLACEMENT_NAME = "Offerwall";

	private TJPlacement mOfferwallPlacement;

	private void OnEnable()
	{
		Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
	}

	private void OnDisable()
	{
		Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
	}

	private void HandleEarnedCurrency(int diamondsToAward)
	{
		Session.Log("TapjoyManager.HandleEarnedCurrency awarding {0} diamonds to player", diamondsToAward);
		Singleton<PlayerDataManager>.Instance.AwardDiamonds(diamondsToAward, true);
		Singleton<PlayerDataManager>.Instance.SetFlag(FlagType.TAPJOY_FREE_DIAMONDS_GIVEN);
	}

	private void Start()
	{
		if (!Tapjoy.IsConnected)
			Tapjoy.Connect();

		mOfferwallPlacement = TJPlacement.CreatePlacement(OFFERWALL_PLACEMENT_NAME);
		if (Tapjoy.IsConnected)
			mOfferwallPlacement.RequestContent();
	}

	public bool tapjoyAvailable
	{
		get { return Tapjoy.IsConnected && mOfferwallPlacement != null && mOfferwallPlacement.IsContentReady(); }
	}

	/// <summary>
	/// The callback gets true only when the offerwall was shown.
	/// </summary>
	public void ShowOfferwall(Action<bool> onOfferwallShownCB)
	{
		bool shown = tapjoyAvailable;
		if (shown)
			mOfferwallPlacement.ShowContent();

		if (onOfferwallShownCB != null)
			onOfferwallShownCB(shown);
	}
}
