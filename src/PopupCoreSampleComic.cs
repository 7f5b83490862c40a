using UnityEngine;

/// <summary>
/// The comic shown when a core sample is dug up. The close button or the back key dismisses it.
/// </summary>
public class PopupCoreSampleComic : PopupBase
{
    public tk2dUIItem closeButton;

    private void OnEnable()
    {
        closeButton.OnClick += HandleCloseClicked;
    }

    private void OnDisable()
    {
        closeButton.OnClick -= HandleCloseClicked;
    }

    private void HandleCloseClicked()
    {
        Singleton<PopupManager>.Instance.DismissPopup();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)
            && !Singleton<ModalDialogManager>.Instance.dialogIsShowing
            && !Singleton<CalloutManager>.Instance.calloutIsShowing)
        {
            HandleCloseClicked();
        }
    }
}
