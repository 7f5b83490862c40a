/*
 * SetData picks the first definition still locked, in GetArtifactDefs order, and fills the labels
 * from it. It disables buying when the player's fossils fall short, and with nothing left to buy
 * it shows the all-purchased text and hides the buy button. The close and buy handlers are
 * attached only while the component is enabled. A buy writes the unlock into the definition's
 * artifactData, spends the cost, raises the event and dismisses the popup; Escape closes the popup
 * unless a modal dialog or callout is showing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sells the next locked artifact for fossils. A bought artifact gets the next unlock order and is
/// announced through OnArtifactPurchased.
/// </summary>
public class PopupBuyArtifacts : PopupBase
{
	public delegate void ArtifactPurchased(int artifactDefId);

	public static event ArtifactPurchased OnArtifactPurchased;

	public tk2dUIItem closeButton;
	public tk2dUIItem buyButton;
	public UpDownDisabledButton buyUpDownDisabledButton;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descriptionLabel;
	public TMPro.TextMeshPro costLabel;
	public TMPro.TextMeshPro fossilsLabel;

	private DefArtifact mArtifactDef;

	private void OnEnable()
	{
		closeButton.OnClick += HandleCloseClicked;
		buyButton.OnClick += HandleBuyClicked;
	}

	private void OnDisable()
	{
		closeButton.OnClick -= HandleCloseClicked;
		buyButton.OnClick -= HandleBuyClicked;
	}

	private void HandleCloseClicked()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
	}

	private void HandleBuyClicked()
	{
		if (buyUpDownDisabledButton.disabled)
			return;

		// The new order is one past the highest order among unlocked artifacts, so with unlocked
		// orders 0 and 2 it becomes 3, and with none unlocked it stays 0.
		int unlockOrder = 0;
		foreach (DefArtifact artifactDef in Singleton<DefDataManager>.Instance.GetArtifactDefs())
		{
			if (artifactDef.artifactData.unlocked)
				unlockOrder = System.Math.Max(unlockOrder, artifactDef.artifactData.unlockOrder + 1);
		}

		DataArtifact artifactData = mArtifactDef.artifactData;
		artifactData.unlocked = true;
		artifactData.unlockOrder = unlockOrder;
		Singleton<PlayerDataManager>.Instance.SpendFossils(mArtifactDef.fossilCost);

		if (OnArtifactPurchased != null)
			OnArtifactPurchased(mArtifactDef.defId);

		Singleton<PopupManager>.Instance.DismissPopup();
	}

	public override void SetData(IGuiData thePopupData)
	{
		base.SetData(thePopupData);

		// Cleared first so that a popup reused after every artifact is owned doesn't keep the
		// previous pick.
		mArtifactDef = null;
		foreach (DefArtifact artifactDef in Singleton<DefDataManager>.Instance.GetArtifactDefs())
		{
			if (!artifactDef.artifactData.unlocked)
			{
				mArtifactDef = artifactDef;
				break;
			}
		}

		double curFossils = Singleton<PlayerDataManager>.Instance.curFossils;
		fossilsLabel.text = curFossils.SpecialFormat();
		if (mArtifactDef == null)
		{
			// Every artifact is owned.
			nameLabel.text = L.Get("ArtifactsAllPurchased");
			descriptionLabel.text = string.Empty;
			buyButton.gameObject.SetActive(false);
			return;
		}

		iconSprite.SetSprite(mArtifactDef.iconName);
		nameLabel.text = mArtifactDef.name;
		descriptionLabel.text = mArtifactDef.description;
		costLabel.text = mArtifactDef.fossilCost.SpecialFormat();
		buyUpDownDisabledButton.disabled = curFossils < mArtifactDef.fossilCost;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !Singleton<ModalDialogManager>.Instance.dialogIsShowing && !Singleton<CalloutManager>.Instance.calloutIsShowing)
			HandleCloseClicked();
	}
}
