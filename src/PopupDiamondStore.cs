/*
 * Shows the player's current diamond count in a full-screen store popup with a scrolling list, a
 * close button and one offerwall button. Handlers are attached in OnEnable and detached in
 * OnDisable, so the popup reacts to clicks and diamond changes only while it is active. SetData
 * sizes the layout, lets the base class apply the popup data, sizes the list, picks which
 * offerwall group to show and fills the diamond label. Later diamond changes go through
 * HandleDiamondsModified to RefreshUi, so the label follows the player's balance without reopening
 * the popup.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;


public class PopupDiamondStore : PopupBase
{
	public tk2dSlicedSprite		listBgSprite;
 	public tk2dUIItem			closeButton;
	public DiamondStoreScrollingList scrollingList;
	public tk2dUILayout uiLayout;

	public TextMeshPro		diamondsLabel;

	public GameObject		tapjoyParentGameObject;
 	public tk2dUIItem		tapjoyOfferwallButtonUiItem;
	public GameObject		adGemParentGameObject;
 	public tk2dUIItem		adGemOfferwallButtonUiItem;
 	
		
	/// <summary>
	/// Each subscription here has a matching removal in OnDisable, so a disabled or destroyed popup
	/// is not called back by the static PlayerDataManager event.
	/// </summary>
	private void OnEnable()
	{
		closeButton.OnClick += HandleCloseClicked;
		PlayerDataManager.OnDiamondsModified += HandleDiamondsModified;
		tapjoyOfferwallButtonUiItem.OnClick += HandleTapjoyOfferwallButtonClicked;
		adGemOfferwallButtonUiItem.OnClick += HandleAdGemOfferwallButtonClicked;
	}

	void OnDisable()
	{
		closeButton.OnClick -= HandleCloseClicked;
		PlayerDataManager.OnDiamondsModified -= HandleDiamondsModified;
		tapjoyOfferwallButtonUiItem.OnClick -= HandleTapjoyOfferwallButtonClicked;
		adGemOfferwallButtonUiItem.OnClick -= HandleAdGemOfferwallButtonClicked;
	}
	
	// ----------------------------------------------
	
	void HandleCloseClicked()
	{
		PopupManager.Instance.DismissPopup();
	}
	
	// ----------------------------------------------
	
	
	void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds)
	{
		RefreshUi();
	}
	
	// ----------------------------------------------
	
	void HandleTapjoyOfferwallButtonClicked()
	{
		TapjoyManager.Instance.ShowOfferwall(OfferwallShownCB);
	}
	
	
	void HandleAdGemOfferwallButtonClicked()
	{
		AdGemOfferwallManager.Instance.ShowOfferwall(OfferwallShownCB);
	}
	
	
	/// <summary>
	/// Both offerwall buttons share this callback, so the dialog is chosen by
	/// Helpers.useTapjoyOfferwall and not by which button was pressed.
	/// </summary>
	void OfferwallShownCB(bool shown)
	{
		if (!shown)
		{
			// Tapjoy/AdGem Offerwall is not available dialog
			if (Helpers.useTapjoyOfferwall)
			{
				Helpers.ShowTapjoyNotAvailableDialog();
			}
			else
			{
				Helpers.ShowAdGemNotAvailableDialog();
			}
		}
	}
	

	// ----------------------------------------------
	
	public override void SetData(IGuiData thePopupData)
	{
		float height = CalculateFullScreenPopupHeightToUse();
		float borderSize = 5;
		// The layout runs from a 5-unit inset to 352 wide and 5 + height tall, so the popup grows
		// with the screen height.
		uiLayout.SetBounds(new Vector3(borderSize, borderSize, 0), new Vector3(352, borderSize+height));


		base.SetData(thePopupData);
		
		// The item gap is taken off the background height, so the list's visible length matches
		// the visible sprite.
		scrollingList.SetVisibleAreaLength(listBgSprite.GetHeight() - scrollingList.itemGapVertical);

		// At most one offerwall group is shown, and only if its manager reports that it is
		// available.
		if (Helpers.useTapjoyOfferwall)
		{
			tapjoyParentGameObject.SetActive(TapjoyManager.Instance.tapjoyAvailable);
			adGemParentGameObject.SetActive(false);
		}
		else
		{
 			tapjoyParentGameObject.SetActive(false);
			adGemParentGameObject.SetActive(AdGemOfferwallManager.Instance.adGemAvailable);
		}
		RefreshUi();
	}
	
	
	// --------------------------------------------
	
	private void RefreshUi()
	{
		diamondsLabel.text = PlayerDataManager.Instance.curDiamonds.ToString();
	}

	
	// ---------------------------------------------
	
	
	private void Update()
	{
		// Escape closes the popup only when no modal dialog or callout is open, so the key does
		// not close this popup while one of them is showing.
		if (Input.GetKeyDown(KeyCode.Escape) && !ModalDialogManager.Instance.dialogIsShowing && !CalloutManager.Instance.calloutIsShowing)
		{
			HandleCloseClicked();
		}

	}
	
	
	// ------------------------------------------------
	
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

	}
	
	// End of class
}
