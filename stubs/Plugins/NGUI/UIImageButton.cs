// Stand-in for NGUI's UIImageButton: a button that swaps sprite names by state. Disabled, it
// takes no clicks (NGUI turns its collider off).
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    private bool mEnabled = true;

    public bool isEnabled
    {
        get { return mEnabled; }
        set { mEnabled = value; }
    }

    // The sprite the button shows in its present state.
    public string currentSprite
    {
        get { return mEnabled ? normalSprite : disabledSprite; }
    }
}
