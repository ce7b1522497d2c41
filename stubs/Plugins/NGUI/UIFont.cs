// Stand-in for NGUI's UIFont: a font asset, here only the dynamic (TrueType) font it wraps.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    private Font mDynamicFont;

    public Font dynamicFont
    {
        get { return mDynamicFont; }
        set { mDynamicFont = value; }
    }
}
