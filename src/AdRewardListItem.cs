/*
 * Each row binds one DefAdReward to its changeable DataAdReward. RefreshUi shows watch and skip
 * while the reward is unlocked but not yet claimable, claim once it is claimable, and a checkmark
 * once it is claimed. A claim or a paid skip marks the next reward's data unlocked, refreshes this
 * row and raises OnAdRewardUnlocked so listeners can redraw. DiamondsModified runs from RefreshUi
 * and again whenever it is called with a new diamond total, keeping skip enabled only when it is
 * affordable.
 */
using UnityEngine;

/// <summary>
/// One ad reward: progress of ads watched towards it, then its claim. The reward being worked on
/// can be watched for (the ad manager counts the ad) or skipped with diamonds.
/// </summary>
public class AdRewardListItem : BaseListItem
{
	public delegate void AdRewardUnlocked();

	/// <summary>
	/// Raised after a claim or a skip, when the next reward has been unlocked.
	/// </summary>
	public static event AdRewardUnlocked OnAdRewardUnlocked;

	public tk2dSlicedSprite bgSprite;
	public tk2dSprite rewardIconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro rewardLabel;
	public TMPro.TextMeshPro progressLabel;
	public tk2dUIItem watchAdButtonUiItem;
	public tk2dUIItem claimButtonUiItem;
	public tk2dUIItem skipButtonUiItem;
	public TMPro.TextMeshPro skipCostLabel;
	public UpDownDisabledButton skipUpDownDisabledButton;
	public GameObject claimedCheckmark;

	private DefAdReward mAdRewardDef;
	private DataAdReward mAdRewardData;

	private void OnEnable()
	{
		watchAdButtonUiItem.OnClick += HandleWatchAdButtonClicked;
		claimButtonUiItem.OnClick += HandleClaimButtonClicked;
		skipButtonUiItem.OnClick += HandleSkipButtonClicked;
	}

	private void OnDisable()
	{
		watchAdButtonUiItem.OnClick -= HandleWatchAdButtonClicked;
		claimButtonUiItem.OnClick -= HandleClaimButtonClicked;
		skipButtonUiItem.OnClick -= HandleSkipButtonClicked;
	}

	public void Initialize(DefAdReward adRewardDef)
	{
		mAdRewardDef = adRewardDef;
		mAdRewardData = adRewardDef.adRewardData;
		// defIds start at 0, so reward 0 is titled with "1" in place of [num].
		nameLabel.text = L.Get("AdRewardTitle").Replace("[num]", (adRewardDef.defId + 1).ToString());

		// A reward pays in one currency.
		if (adRewardDef.numMoonstones > 0)
		{
			rewardIconSprite.SetSprite("icon_moonstone");
			rewardLabel.text = adRewardDef.numMoonstones.ToString();
		}
		else if (adRewardDef.numMarsbars > 0)
		{
			rewardIconSprite.SetSprite("icon_marsbar");
			rewardLabel.text = adRewardDef.numMarsbars.ToString();
		}
		else
		{
			rewardIconSprite.SetSprite("icon_diamond");
			rewardLabel.text = adRewardDef.numDiamonds.ToString();
		}
		RefreshUi();
	}

	private int skipDiamondCost
	{
		// The cost covers only the ads still owed: 5 required, 2 watched and 10 per ad give 30.
		get { return (mAdRewardDef.numAdsRequired - mAdRewardData.numAdsWatched) * mAdRewardDef.skipDiamondCostPerAd; }
	}

	private void HandleWatchAdButtonClicked()
	{
		// The ad manager counts a finished ad towards this reward and tells the list to refresh.
		if (Singleton<PlayerDataManager>.Instance.noAdsPackPurchased)
			AdMediationManagerBase.manager.NoAdsPackFakeAdFinished(null);
		else
			AdMediationManagerBase.manager.PlayIncentivizedVideo(null);
	}

	private void HandleClaimButtonClicked()
	{
		// This guard stops a second award; claimed is set before anything is paid.
		if (mAdRewardData.claimed || !mAdRewardData.availableToClaim)
			return;

		mAdRewardData.claimed = true;
		PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;
		// Every positive currency is paid, even though Initialize shows only one of them.
		if (mAdRewardDef.numDiamonds > 0)
			playerDataManager.AwardDiamonds(mAdRewardDef.numDiamonds);
		if (mAdRewardDef.numMoonstones > 0)
			playerDataManager.AwardMoonstones(mAdRewardDef.numMoonstones);
		if (mAdRewardDef.numMarsbars > 0)
			playerDataManager.AwardMarsbars(mAdRewardDef.numMarsbars);

		UnlockNextReward();
	}

	private void HandleSkipButtonClicked()
	{
		// A skip is refused when it can't be afforded or the reward is already claimable.
		if (skipUpDownDisabledButton.disabled || mAdRewardData.availableToClaim)
			return;

		// The cost is read before numAdsWatched is raised to the required count, because
		// afterwards skipDiamondCost would give 0.
		int diamondCost = skipDiamondCost;
		mAdRewardData.numAdsWatched = mAdRewardDef.numAdsRequired;
		Singleton<PlayerDataManager>.Instance.SpendDiamonds(diamondCost);

		if (Constants.LOG_ANALYTICS)
			Singleton<AnalyticsManager>.Instance.LogAdRewardPaidToSkip(mAdRewardDef, diamondCost);

		UnlockNextReward();
	}

	private void UnlockNextReward()
	{
		// The last reward has no next one: when defId + 1 equals the table's Count, nothing is
		// unlocked.
		if (mAdRewardDef.defId + 1 < Singleton<DefDataManager>.Instance.GetAdRewardDefs().Count)
			Singleton<PlayerDataManager>.Instance.GetAdRewardData(mAdRewardDef.defId + 1).unlocked = true;

		RefreshUi();
		if (OnAdRewardUnlocked != null)
			OnAdRewardUnlocked();
	}

	public void DiamondsModified(int totalDiamonds)
	{
		skipUpDownDisabledButton.disabled = totalDiamonds < skipDiamondCost;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		bool inProgress = mAdRewardData.unlocked && !mAdRewardData.availableToClaim;
		// The shown count is capped: 7 watched of 5 required reads "5/5".
		progressLabel.text = System.Math.Min(mAdRewardData.numAdsWatched, mAdRewardDef.numAdsRequired) + "/" + mAdRewardDef.numAdsRequired;
		watchAdButtonUiItem.gameObject.SetActive(inProgress);
		skipButtonUiItem.gameObject.SetActive(inProgress);
		skipCostLabel.gameObject.SetActive(inProgress);
		// A locked reward shows neither watch, skip nor claim.
		claimButtonUiItem.gameObject.SetActive(mAdRewardData.availableToClaim && !mAdRewardData.claimed);
		claimedCheckmark.SetActive(mAdRewardData.claimed);
		skipCostLabel.text = skipDiamondCost.ToString();
		DiamondsModified(Singleton<PlayerDataManager>.Instance.curDiamonds);
	}
}
