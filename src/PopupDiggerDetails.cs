/*
 * Shows one digger's name, level, damage and description, its upgrade list, its Spine character
 * and the player's money in a full-screen popup. SetData must run first: it stores the digger
 * definition and data that the damage handlers and OnDestroy read later. While the popup is
 * enabled, changes to player damage, the damage multiplier and money update their labels. The
 * Spine character is borrowed from DiggerDetailsSpineManager in SetData and handed back by defId
 * in OnDestroy. On closing, a static event reports which digger was shown, so listeners can
 * refresh.
 */
using System;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class PopupDiggerDetails : PopupBase
{
	/// <summary>
	/// Raised with the shown digger's defId after the popup is dismissed, whether closed by the
	/// button or by Escape.
	/// </summary>
	public static event DiggerDetailsPopupClosed OnDiggerDetailsPopupClosed;
	public delegate	void	DiggerDetailsPopupClosed(int diggerDefId);

	public tk2dSlicedSprite		listBgSprite;
	public TextMeshPro		moneyLabel;
	public TextMeshPro		diggerNameLabel;
	public TextMeshPro		diggerLevelLabel;
	public TextMeshPro		diggerDpsLabel;
	public TextMeshPro		diggerDescriptionLabel;
 	public tk2dUIItem			closeButton;
 	public DiggerUpgradesScrollingList			scrollingList;
 	public tk2dUILayout			uiLayout;
 	public GameObject diggerSpinePosition;
		
	// diggers
	private DefDigger				mDiggerDef;
	/// <summary>
	/// Read from mDiggerDef.diggerData in SetData and used by both damage handlers.
	/// </summary>
	private DataDigger				mDiggerData;
	/// <summary>
	/// Borrowed from DiggerDetailsSpineManager and reparented under this popup until OnDestroy
	/// returns it.
	/// </summary>
	private	DiggerForDetailsPopup		mDiggerSpineCharacter;
	
	// ----------------------------------------------
	
	private void OnEnable()
	{
		closeButton.OnClick += HandleCloseClicked;
		Player.OnDpsModified += HandleDpsModified;
		Player.OnDiggerDamageMultiplierModified += HandleDiggerDamageMultiplierModified;
		PlayerDataManager.OnMoneyModified += HandleMoneyModified;
	}

	void OnDisable()
	{
		closeButton.OnClick -= HandleCloseClicked;
		Player.OnDpsModified -= HandleDpsModified;
		Player.OnDiggerDamageMultiplierModified -= HandleDiggerDamageMultiplierModified;
		PlayerDataManager.OnMoneyModified -= HandleMoneyModified;
	}
	
	
	
	// ----------------------------------------------
	
	void HandleCloseClicked()
	{
		// The dismissal is requested before listeners are told, so they are notified only after
		// the close has begun.
		PopupManager.Instance.DismissPopup();
		
		// let the shopping manager know they can refresh the details popup
		if (OnDiggerDetailsPopupClosed != null)
		{
			OnDiggerDetailsPopupClosed(mDiggerDef.defId);
		}
	}
	
	
	// ----------------------------------------------
	
	void HandleDpsModified()
	{
		Player player = ClickGame.Instance.player;
		// The damage shown is the digger's base damage times its own multiplier times the player's
		// total digger multiplier, then rounded; for example 10 × 2 × 1.5 gives 30, which then
		// goes through SpecialFormat.
		diggerDpsLabel.text = L.Get("DiggerDamage").Replace("[num]", System.Math.Round((mDiggerData.currentDpsNoMultipliers * player.DpsMultiplierForDigger(mDiggerDef.defId) * player.totalDiggerDamageMultiplier)).SpecialFormat());
	}

	// ------------------------------------------------

	void HandleDiggerDamageMultiplierModified()
	{
		Player player = ClickGame.Instance.player;
		// Uses the same formula as HandleDpsModified and SetData, so the label looks the same
		// whichever event triggered the update.
		diggerDpsLabel.text = L.Get("DiggerDamage").Replace("[num]", System.Math.Round((mDiggerData.currentDpsNoMultipliers * player.DpsMultiplierForDigger(mDiggerDef.defId) * player.totalDiggerDamageMultiplier)).SpecialFormat());
	}
	
	// ------------------------------------------------

	void HandleMoneyModified(double totalMoney, double deltaMoney)
	{
		// The event passes the new total directly, so no read back from PlayerDataManager is
		// needed.
		moneyLabel.text = totalMoney.SpecialFormat();
	}
	
	// ------------------------------------------------

	public override void SetData(IGuiData thePopupData)
	{
		float height = CalculateFullScreenPopupHeightToUse();
		float borderSize = 5;
		uiLayout.SetBounds(new Vector3(borderSize, borderSize, 0), new Vector3(352, borderSize+height));

		base.SetData(thePopupData);

		
		// Because of the as cast, this popup needs its data to be a PopupDataDiggerDetails.
		PopupDataDiggerDetails popupData = thePopupData as PopupDataDiggerDetails;

		mDiggerDef = popupData.diggerDef;
		mDiggerData = mDiggerDef.diggerData;
		Player player = ClickGame.Instance.player;
		
		diggerNameLabel.text = mDiggerDef.name;
		diggerLevelLabel.text = L.Get("DiggerLevel").Replace("[num]", mDiggerData.level.ToString());
		diggerDpsLabel.text = L.Get("DiggerDamage").Replace("[num]", System.Math.Round((mDiggerData.currentDpsNoMultipliers * player.DpsMultiplierForDigger(mDiggerDef.defId) * player.totalDiggerDamageMultiplier)).SpecialFormat());
		diggerDescriptionLabel.text = mDiggerDef.description;
		
		// The definition must be set on the list before its visible length is set.
		scrollingList.SetDiggerDef(mDiggerDef);
		
		scrollingList.SetVisibleAreaLength(listBgSprite.GetHeight() - scrollingList.itemGapVertical);

		mDiggerSpineCharacter = DiggerDetailsSpineManager.Instance.GetDigger(mDiggerDef.defId);
		mDiggerSpineCharacter.transform.SetParent(transform);
		// The character is placed at the anchor object's position plus its own per-digger offset.
		mDiggerSpineCharacter.transform.SetPositionXY(mDiggerSpineCharacter.offsetX + diggerSpinePosition.transform.GetPositionX(), mDiggerSpineCharacter.offsetY + diggerSpinePosition.transform.GetPositionY());
		// Z is reset to 0 after reparenting, so the depth taken from the pool does not carry over.
		mDiggerSpineCharacter.transform.SetPositionZ(0);


		// Shows the current money at once, since HandleMoneyModified runs only on later changes.
		moneyLabel.text = PlayerDataManager.Instance.curMoney.SpecialFormat();
	}
	
	
	// ---------------------------------------------
	
	
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !ModalDialogManager.Instance.dialogIsShowing && !CalloutManager.Instance.calloutIsShowing)
		{
			HandleCloseClicked();
		}

	}
	
	
	// ------------------------------------------------
	
	
	protected override void OnDestroy()
	{
		// The manager may already be gone during scene teardown, so the digger is returned only if
		// it still exists.
		if (DiggerDetailsSpineManager.exists)
		{
			DiggerDetailsSpineManager.Instance.ReturnDigger(mDiggerDef.defId);
		}

		base.OnDestroy();

	}
	

	// End of class

}
