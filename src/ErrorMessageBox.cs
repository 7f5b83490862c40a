/*
 * Shows a modal error box whose size fits its message, centers it on the screen and covers the
 * screen with darkness overlays. Initialize measures the TextMeshPro label and caps its width at
 * the screen width minus 50. It then resizes the tk2d layout, places the label and bug-report
 * button, and reads the new layout size back to center the box. The bug-report button is wired up
 * only when allowBugReportSubmission holds. That property is false on Android when the system
 * language is Chinese. A click opens the SRDebug bug-report sheet behind a second overlay.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Expected to be placed in the middle of the screen 
///  with the origin at the center of the screen.
/// </summary>
public class ErrorMessageBox : MonoBehaviour
{
	// CONSTANTS
	public const float SIDE_GAP = 10f;

	// REFERENCES
	public TextMeshPro errorLabel;
	public tk2dSlicedSprite darknessOverlay;
	public tk2dSlicedSprite reportBugDarknessOverlay;
	public tk2dUILayout uiLayout; // NOTE: the origin is expected to be centered at the bottom
	public UpDownDisabledButton submitBugReportButton;
	public tk2dUIItem submitBugReportButtonUiItem;
	public tk2dSlicedSprite submitBugReportButtonUpSprite;

	// PRIVATE VARS
	private float mWidth, mHeight;

    /// <summary>
    /// The click handler is added only when submission is allowed; otherwise the button is hidden
    /// as the box is enabled.
    /// </summary>
    private void OnEnable()
    {
        if (allowBugReportSubmission)
		    submitBugReportButtonUiItem.OnClick += HandleSubmitBugReportClicked;
        else
            submitBugReportButton.gameObject.SetActive(false);
    }

	private void OnDisable()
	{
		// Uses the same check as OnEnable, so the handler is removed only in the case where it was
		// added.
		if (allowBugReportSubmission)
			submitBugReportButtonUiItem.OnClick -= HandleSubmitBugReportClicked;
    }

	// MonoBehaviour implementation
	private void Awake()
	{
		
    }

    public void Initialize(string message, bool showBugReportButton)
	{
		if (!showBugReportButton)
            submitBugReportButton.gameObject.SetActive(false);

        // When a bug-report button was asked for but submission is not allowed, the caller's
        // message is replaced by localized text.
        if (!allowBugReportSubmission && showBugReportButton)
            message = L.Get("ReleaseBuildErrorMessageNoBugReport");

		errorLabel.text = message;

        // Rebuilds the mesh so preferredWidth and preferredHeight describe the text that was just
        // assigned.
        errorLabel.ForceMeshUpdate();
        Vector3 preferredMessageDimensions = new Vector3(errorLabel.preferredWidth, errorLabel.preferredHeight, 0f);
        float errorLabelFitWidth = preferredMessageDimensions.x;
		float errorLabelFitHeight = preferredMessageDimensions.y;

		// Example: with a screen width of 800 and a preferred width of 900, the label is narrowed
		// to 750.
		if (preferredMessageDimensions.x > Helpers.ScreenExtentsWidth - 50f)
        {
			errorLabelFitWidth = Helpers.ScreenExtentsWidth - 50f;
            errorLabel.rectTransform.sizeDelta = new Vector2(errorLabelFitWidth, errorLabel.rectTransform.sizeDelta.y);
            // The narrower label wraps the text, so its height is measured again.
            errorLabel.ForceMeshUpdate();
            errorLabelFitHeight = errorLabel.preferredHeight;
        }

        // A fit width of 750 gives a layout width of 770, with a 10-unit gap on each side.
        float widthWithSideGaps = errorLabelFitWidth + SIDE_GAP * 2f;
        float heightWithGaps = errorLabelFitHeight + SIDE_GAP * 2f;

		Vector3 minBounds = uiLayout.GetMinBounds();
		Vector3 maxBounds = uiLayout.GetMaxBounds();

        // Keeps the minimum corner fixed and moves only the maximum corner, so the box grows right
        // and up from its origin.
        uiLayout.SetBounds(minBounds, new Vector3(minBounds.x + widthWithSideGaps, minBounds.y + heightWithGaps, maxBounds.z));

		if (errorLabel.alignment == TextAlignmentOptions.Left)
		{
			// Shifts the label right by half of its unused width. With a rect width of 750 and a
			// fit width of 600, x = 375 + 75 = 450.
			errorLabel.rectTransform.SetLocalPositionX(errorLabel.rectTransform.rect.width / 2f + (errorLabel.rectTransform.rect.width - errorLabelFitWidth) / 2f);
		}
		else if (errorLabel.alignment == TextAlignmentOptions.Right)
		{
			// Mirror of the left case: with the same numbers, x = 375 - 75 = 300.
			errorLabel.rectTransform.SetLocalPositionX(errorLabel.rectTransform.rect.width / 2f - (errorLabel.rectTransform.rect.width - errorLabelFitWidth) / 2f);
 		}

        errorLabel.ForceMeshUpdate();
        // Example: a 300-wide button sprite in a 770-wide layout gives x = -(300 - 770) / 2 = 235.
        submitBugReportButton.transform.SetLocalPositionX(-(submitBugReportButtonUpSprite.dimensions.x - widthWithSideGaps) / 2f);

		// Must run after SetBounds so that mWidth and mHeight reflect the resized layout used for
		// centering.
		CalculateSize();

		// center the uiLayout
		transform.position = new Vector3((Helpers.ScreenExtentsWidth - mWidth) / 2f, Helpers.ScreenExtentsHeight / 2f + mHeight / 2f, transform.position.z);

		// darknessOverlay
		darknessOverlay.dimensions = new Vector2(Helpers.ScreenExtentsWidth + 4f, Helpers.ScreenExtentsHeight + 4f);
		// The overlay is 4 units larger than the screen and offset by -2, so it reaches 2 units
		// past every edge.
		darknessOverlay.transform.position = new Vector3(-2f, -2f, darknessOverlay.transform.position.z);

		reportBugDarknessOverlay.dimensions = new Vector2(Helpers.ScreenExtentsWidth + 4f, Helpers.ScreenExtentsHeight + 4f);
		reportBugDarknessOverlay.transform.position = new Vector3(-2f, -2f, reportBugDarknessOverlay.transform.position.z);
		// Stays hidden until a bug report is started.
		reportBugDarknessOverlay.gameObject.SetActive(false);
	}

	private void CalculateSize()
    {
		Vector3 maxBounds = uiLayout.GetMaxBounds();
		Vector3 minBounds = uiLayout.GetMinBounds();
		mWidth = maxBounds.x - minBounds.x; // can't change the width without changing the size of the OK Button... it's fixed for now
		mHeight = maxBounds.y - minBounds.y;
	}

	private void HandleExitGameClicked()
    {
        Application.Quit();
    }

    private void HandleSubmitBugReportClicked()
	{
		// The overlay stays up while the sheet is open. On success the button is disabled; either
		// way the overlay is hidden again.
		reportBugDarknessOverlay.gameObject.SetActive(true);
        SRDebug.Instance.ShowBugReportSheet((bool success) =>
		{
			if (success)
				submitBugReportButton.disabled = true;
			reportBugDarknessOverlay.gameObject.SetActive(false);
		}, true, null);
	}

    private bool allowBugReportSubmission
    {
        get
        {
            // Only Android with one of the three Chinese system languages returns false; every
            // other case allows submission.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Application.systemLanguage == SystemLanguage.Chinese ||
                    Application.systemLanguage == SystemLanguage.ChineseSimplified ||
                    Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
