// Stand-in for NGUI's UIInput: a text field; value is what has been typed, and the label child,
// when set, shows it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int characterLimit;

    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit)
                v = v.Substring(0, characterLimit);
            mValue = v;
            if (label != null)
                label.text = v;
        }
    }
}
