using TMPro;
using UnityEngine;

/// <summary>
/// Shows one callout (a short hint, e.g. a tutorial) at a point on screen. A click on it, or
/// CALLOUT_DURATION_S seconds, hides it. While it shows, taps on the game and the back key in
/// popups and dialogs are ignored.
/// </summary>
public class CalloutManager : Singleton<CalloutManager>
{
    private const float CALLOUT_DURATION_S = 5f;

    public tk2dUIItem calloutButton;
    public TextMeshPro calloutLabel;

    public bool calloutIsShowing
    {
        get { return calloutButton.gameObject.activeSelf; }
    }

    public override void Awake()
    {
        base.Awake();
        SetCalloutVisible(false);
    }

    private void OnEnable()
    {
        calloutButton.OnClick += HandleCalloutClicked;
    }

    private void OnDisable()
    {
        calloutButton.OnClick -= HandleCalloutClicked;
    }

    private void HandleCalloutClicked()
    {
        HideCallout();
    }

    /// <summary>
    /// Shows the text at the world position (x, y), replacing a callout already showing.
    /// </summary>
    public void ShowCallout(string text, float x, float y)
    {
        calloutLabel.text = text;
        calloutButton.transform.position = new Vector3(x, y, calloutButton.transform.position.z);
        calloutLabel.transform.position = new Vector3(x, y, calloutLabel.transform.position.z);
        SetCalloutVisible(true);

        CancelInvoke("HideCallout");
        Invoke("HideCallout", CALLOUT_DURATION_S);
    }

    private void HideCallout()
    {
        CancelInvoke("HideCallout");
        SetCalloutVisible(false);
    }

    private void SetCalloutVisible(bool visible)
    {
        calloutButton.gameObject.SetActive(visible);
        calloutLabel.gameObject.SetActive(visible);
    }
}
