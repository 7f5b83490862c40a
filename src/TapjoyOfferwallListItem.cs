/// <summary>
/// Shows a list row whose button asks the TapjoyManager singleton to open the offerwall, and shows
/// a not-available dialog when the callback reports it was not shown. Its size comes from the
/// background sprite, and it has no labels to refresh.
/// </summary>
public class TapjoyOfferwallListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dUIItem actionButtonUiItem;
	
	

	
	////////////////////////////////////////////////////////////
	// EVENTS
	////////////////////////////////////////////////////////////
	private void OnEnable()
	{
		actionButtonUiItem.OnClick += HandleActionButtonClicked;
	}
	
	
	private void OnDisable()
	{
		actionButtonUiItem.OnClick -= HandleActionButtonClicked;
	}
	
	
	
	////////////////////////////////////////////////////////////
	// METHODS
	////////////////////////////////////////////////////////////
	public void Initialize()
	{
		RefreshUi();
	}
	
	
	private void HandleActionButtonClicked()
	{
		Singleton<TapjoyManager>.Instance.ShowOfferwall(OfferwallShownCB);
    }

    /// <summary>
    /// Receives whether the offerwall opened; only a false result shows the dialog.
    /// </summary>
    private void OfferwallShownCB(bool shown)
    {
        if (!shown)
            Helpers.ShowTapjoyNotAvailableDialog();
    }

	
	////////////////////////////////////////////////////////////
	// OVERRIDES
	////////////////////////////////////////////////////////////	
	public override float GetWidth()
	{
		return bgSprite.dimensions.x * transform.localScale.x;
	}
	
	
	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}
	
	
	/// <summary>
	/// Empty, so Initialize changes nothing visible.
	/// </summary>
	public override void RefreshUi()
	{	
		
	}
}
