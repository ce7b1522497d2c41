// Stand-in for NGUI's UIToggle: a check box whose value a click flips.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public bool startsActive;

    private bool mIsActive;
    private bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
                startsActive = value;
            mIsActive = value;
        }
    }

    private void Start()
    {
        mStarted = true;
        mIsActive = startsActive;
    }

    private void OnClick()
    {
        value = !value;
    }
}
