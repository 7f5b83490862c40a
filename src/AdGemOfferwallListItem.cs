/// <summary>
/// Shop row that opens the AdGem offerwall, or says it is not available.
/// </summary>
public class AdGemOfferwallListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dUIItem actionButtonUiItem;

	/// <summary>
	/// Handlers are added on enable and removed on disable, so a hidden row takes no clicks and
	/// nothing is subscribed twice.
	/// </summary>
	private void OnEnable()
	{
		actionButtonUiItem.OnClick += HandleActionButtonClicked;
	}

	private void OnDisable()
	{
		actionButtonUiItem.OnClick -= HandleActionButtonClicked;
	}

	public void Initialize()
	{
		RefreshUi();
	}

	private void HandleActionButtonClicked()
	{
		// The same dialog appears both when AdGem is unavailable at the time of the click and when
		// the offerwall reports it wasn't shown.
		if (Singleton<AdGemOfferwallManager>.Instance.adGemAvailable)
			Singleton<AdGemOfferwallManager>.Instance.ShowOfferwall(OfferwallShownCB);
		else
			Helpers.ShowAdGemNotAvailableDialog();
	}

	private void OfferwallShownCB(bool shown)
	{
		if (!shown)
			Helpers.ShowAdGemNotAvailableDialog();
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
	}
}
