// Stand-in for NGUI's UIImageButton: a button that shows a sprite per state. As in NGUI, being
// enabled is its collider being on, so a disabled button takes no clicks.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    private bool mEnabled = true;

    public bool isEnabled
    {
        get
        {
            Collider col = collider;
            return col != null ? col.enabled : mEnabled;
        }
        set
        {
            mEnabled = value;
            Collider col = collider;
            if (col != null)
                col.enabled = value;
        }
    }
}
