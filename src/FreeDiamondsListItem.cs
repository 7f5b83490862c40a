/*
 * Shows one free diamonds row, chosen by a FreeDiamondsListItemType. Initialize builds the icon
 * and the texts from the type's name. The click handler is subscribed only while the object is
 * enabled. It either opens a link, or opens an offerwall and shows a not-available dialog when the
 * offerwall reports it was not shown. A link pays NUM_DIAMONDS_FOR_LINK diamonds only the first
 * time its flag gets set. RefreshUi turns a claimed link's button into a checkmark; the offerwall
 * row is never counted as claimed, so it stays clickable.
 */
using UnityEngine;

/// <summary>
/// Free diamonds row: a social link that pays its diamonds once, or the offerwall of the provider
/// that Helpers.useTapjoyOfferwall picks.
/// </summary>
public class FreeDiamondsListItem : BaseListItem
{
	private const int NUM_DIAMONDS_FOR_LINK = 5;

	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public tk2dUIItem actionButtonUiItem;
	public GameObject claimCheckmark;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descriptionLabel;

	private FreeDiamondsListItemType mType;

	private void OnEnable()
	{
		actionButtonUiItem.OnClick += HandleActionButtonClicked;
	}

	private void OnDisable()
	{
		actionButtonUiItem.OnClick -= HandleActionButtonClicked;
	}

	public void Initialize(FreeDiamondsListItemType freeDiamondsListItemType)
	{
		mType = freeDiamondsListItemType;
		// The sprite name comes from the lowercased enum name, so TWITTER gives
		// free_diamonds_icon_twitter and every type needs a sprite with that name.
		iconSprite.SetSprite("free_diamonds_icon_" + mType.ToString().ToLowerInvariant());
		nameLabel.text = L.Get("FreeDiamondsName_{0}", mType);
		// The [num] placeholder in the description shows the link reward, 5 diamonds.
		descriptionLabel.text = L.Get("FreeDiamondsDesc_{0}", mType).Replace("[num]", NUM_DIAMONDS_FOR_LINK.ToString());
		RefreshUi();
	}

	private void HandleActionButtonClicked()
	{
		switch (mType)
		{
		case FreeDiamondsListItemType.FACEBOOK:
			OpenLink("https://www.facebook.com/example-game", FlagType.LIKED_ON_FACEBOOK);
			break;
		case FreeDiamondsListItemType.TWITTER:
			OpenLink("https://twitter.com/example-game", FlagType.FOLLOWED_ON_TWITTER);
			break;
		case FreeDiamondsListItemType.MORE_GAMES:
			OpenLink("https://www.example.com/games", FlagType.MORE_GAMES_CLICKED);
			break;
		case FreeDiamondsListItemType.TAPJOY_OFFERWALL:
			// The same remote setting is read again in OfferwallShownCB, so the not-available
			// dialog names whichever provider is selected at that moment.
			if (Helpers.useTapjoyOfferwall)
				Singleton<TapjoyManager>.Instance.ShowOfferwall(OfferwallShownCB);
			else
				Singleton<AdGemOfferwallManager>.Instance.ShowOfferwall(OfferwallShownCB);
			break;
		}
	}

	private void OpenLink(string url, FlagType flag)
	{
		// The link opens on every tap, including after the reward has been claimed.
		Application.OpenURL(url);

		PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;
		// The flag makes the reward one-time per link: a second tap finds it set and only
		// refreshes the row.
		if (!playerDataManager.FlagIsSet(flag))
		{
			playerDataManager.SetFlag(flag);
			playerDataManager.AwardDiamonds(NUM_DIAMONDS_FOR_LINK);
		}
		RefreshUi();
	}

	private void OfferwallShownCB(bool shown)
	{
		// The provider calls back with true when the offerwall appeared; only a false answer gets
		// the not-available dialog.
		if (shown)
			return;

		if (Helpers.useTapjoyOfferwall)
			Helpers.ShowTapjoyNotAvailableDialog();
		else
			Helpers.ShowAdGemNotAvailableDialog();
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		// TAPJOY_OFFERWALL matches no branch, so claimed stays false and its button is always
		// shown.
		bool claimed = false;
		if (mType == FreeDiamondsListItemType.FACEBOOK)
			claimed = Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.LIKED_ON_FACEBOOK);
		else if (mType == FreeDiamondsListItemType.TWITTER)
			claimed = Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.FOLLOWED_ON_TWITTER);
		else if (mType == FreeDiamondsListItemType.MORE_GAMES)
			claimed = Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.MORE_GAMES_CLICKED);

		actionButtonUiItem.gameObject.SetActive(!claimed);
		claimCheckmark.SetActive(claimed);
	}
}
