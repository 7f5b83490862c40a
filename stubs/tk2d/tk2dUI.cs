// Stand-in for the 2D Toolkit UI (tk2dUIItem, tk2dUIToggleButton, tk2dUILayout): buttons raise their
// events when the host clicks them; a layout keeps the bounds it was given.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    // The host's `click`: a press and release on the item. A switched-off or inactive item takes no input.
    public void SimulateClick()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        if (OnClick != null)
        {
            OnClick();
        }
    }
}

public class tk2dUIToggleButton : MonoBehaviour
{
    [SerializeField] private bool mIsOn;

    public event Action<tk2dUIToggleButton> OnToggle;

    public bool IsOn
    {
        get { return mIsOn; }
        set
        {
            if (mIsOn == value)
            {
                return;
            }
            mIsOn = value;
            if (OnToggle != null)
            {
                OnToggle(this);
            }
        }
    }
}

public class tk2dUILayout : MonoBehaviour
{
    [SerializeField] private Vector3 mMin;
    [SerializeField] private Vector3 mMax;

    public Vector3 GetMinBounds()
    {
        return mMin;
    }

    public Vector3 GetMaxBounds()
    {
        return mMax;
    }

    public void SetBounds(Vector3 min, Vector3 max)
    {
        mMin = min;
        mMax = max;
    }
}
