using UnityEngine;

/// <summary>
/// The look of a button (up, down, disabled). While disabled, the tk2dUIItem on the same object
/// is switched off, so the button takes no clicks.
/// </summary>
public class UpDownDisabledButton : MonoBehaviour
{
    [SerializeField] private bool mDisabled;

    public bool disabled
    {
        get { return mDisabled; }
        set
        {
            mDisabled = value;
            GetComponent<tk2dUIItem>().enabled = !value;
        }
    }
}
