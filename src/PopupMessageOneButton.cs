/*
 * Shows a heading and a message passed in as PopupDataMessageOneButton, and its single button
 * dismisses the popup through PopupManager.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class PopupMessageOneButton : PopupBase
{
 	public tk2dUIItem			okayButton;
	public TextMeshPro			headingLabel;
	public TextMeshPro			messageLabel;
		
	private void OnEnable()
	{
		okayButton.OnClick += HandleOkayClicked;
	}

	void OnDisable()
	{
		okayButton.OnClick -= HandleOkayClicked;
	}
	
	// ----------------------------------------------
	
	void HandleOkayClicked()
	{
		PopupManager.Instance.DismissPopup();
	}
	

	// ----------------------------------------------
	
	
	public override void SetData(IGuiData thePopupData)
	{
		base.SetData(thePopupData);

		// The as cast means the data must be a PopupDataMessageOneButton to fill both labels.
		PopupDataMessageOneButton data = thePopupData as PopupDataMessageOneButton;

		headingLabel.text = data.headingText;
		messageLabel.text = data.message;
	}
	
	
	// ------------------------------------------------
	
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

	}
	
	// End of class
}
