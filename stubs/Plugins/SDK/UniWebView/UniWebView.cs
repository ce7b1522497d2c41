// Stand-in for UniWebView: a native web view over the game. There is no browser here: Load is
// logged and answers through OnLoadComplete as failed. A page's "uniwebview://" message reaches
// ReceivedMessage by name, as the native side sends it, and goes on to OnReceivedMessage.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

    public event LoadCompleteDelegate OnLoadComplete;

    public event ReceivedMessageDelegate OnReceivedMessage;

    public string url;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

    private bool mTransparent;
    private bool mSpinner = true;
    private bool mShown;

    public void SetTransparentBackground(bool transparent)
    {
        mTransparent = transparent;
    }

    public void SetShowSpinnerWhenLoading(bool show)
    {
        mSpinner = show;
    }

    public void Load()
    {
        Debug.Log("UniWebView: load " + url + " (no browser on this host)");
        if (OnLoadComplete != null)
            OnLoadComplete(this, false, "No web view on this host");
    }

    private void ReceivedMessage(string rawMessage)
    {
        if (OnReceivedMessage != null)
            OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
    }

    public void Show()
    {
        mShown = true;
        Debug.Log("UniWebView: show " + url);
    }

    public void Hide()
    {
        mShown = false;
        Debug.Log("UniWebView: hide " + url);
    }
}
