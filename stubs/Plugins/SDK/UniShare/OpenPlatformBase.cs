// Stand-in for UniShare's OpenPlatformBase: the base of each share platform, one object per
// platform named after it. No device here: Init and Authorize are logged, and every share
// answers at once through OnCallBack as not shared (RETURNTYPE_DEFAULT, the user backed out).
using UnityEngine;

public abstract class OpenPlatformBase : MonoBehaviour
{
    public delegate void CallBackDelegate(UniShare.ResponseResult result);

    public delegate void OauthCallBackDelegate();

    public string appKey;
    public string appSecret;
    public string callbackUrl;

    public event CallBackDelegate OnCallBack;

    // Raised when a sign-in succeeds; with no device none does.
    public event OauthCallBackDelegate OnOauthCallBack;

    protected static T GetInstance<T>(string objectName) where T : OpenPlatformBase
    {
        GameObject go = GameObject.Find(objectName);
        T platform = go != null ? go.GetComponent<T>() : null;
        if (platform == null)
        {
            go = new GameObject(objectName);
            DontDestroyOnLoad(go);
            platform = go.AddComponent<T>();
        }
        return platform;
    }

    public void Init()
    {
        Debug.Log("UniShare: " + name + " initialised");
    }

    public void Authorize()
    {
        Debug.Log("UniShare: " + name + " sign-in asked; no device to sign in on");
    }

    protected void AnswerNotShared(string what)
    {
        Debug.Log("UniShare: " + name + " " + what + " not shared (no device)");
        if (OnCallBack != null)
            OnCallBack(new UniShare.ResponseResult(UniShare.ReturnType.RETURNTYPE_DEFAULT));
    }
}
