// Stand-in for UniWebView's UniWebViewHelper: the screen size web view insets are measured in.
using UnityEngine;

public static class UniWebViewHelper
{
    public static int screenHeight
    {
        get { return Screen.height; }
    }

    public static int screenWidth
    {
        get { return Screen.width; }
    }
}
