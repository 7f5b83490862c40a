/// <summary>
/// Top row of the artifact list: its button opens the popup that sells artifacts for fossils.
/// </summary>
public class BuyArtifactsTutorialListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dUIItem buyButtonUiItem;

	private void OnEnable()
	{
		buyButtonUiItem.OnClick += HandleBuyButtonClicked;
	}

	private void OnDisable()
	{
		buyButtonUiItem.OnClick -= HandleBuyButtonClicked;
	}

	public void Initialize()
	{
		RefreshUi();
	}

	private void HandleBuyButtonClicked()
	{
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupBuyArtifacts>(new PopupDataBuyArtifacts(UiTransitionType.Grow), true, 0.7f);
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
	}
}
