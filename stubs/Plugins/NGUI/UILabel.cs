// Stand-in for NGUI's UILabel: a text widget holding its text, font and layout settings.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight
    }

    private string mText = "";
    private Font mTrueTypeFont;
    private int mFontSize = 16;
    private Overflow mOverflow = Overflow.ShrinkContent;
    private bool mEncoding = true;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set { mTrueTypeFont = value; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = Mathf.Clamp(value, 0, 256); }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { mOverflow = value; }
    }

    // Whether [rrggbb] colour tags in the text are read as colours rather than shown.
    public bool supportEncoding
    {
        get { return mEncoding; }
        set { mEncoding = value; }
    }
}
