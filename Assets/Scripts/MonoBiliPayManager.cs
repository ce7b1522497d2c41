/*
 * Runs a purchase through a native Android plugin object as a chain of steps. GetInstance creates
 * one persistent instance, and Awake builds the Java delegate that every call goes through.
 * LoginAndPay stores the order and asks whether the user is logged in. Each reply string passed to
 * a callback method is split by _parse and decides the next step: pay, open the bind-account
 * dialog or report failure through PayFail. Pay reads the order fields later, so a second
 * LoginAndPay before the first finishes replaces them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MonoBiliPayManager : MonoBehaviour
{
    [System.NonSerialized]
    private static MonoBiliPayManager instance;
    [System.NonSerialized]
    private static string appID = "YOUR_APP_ID";
    
    private int _price;
    private int _coin;

    private string _tradeNo;
    private string _subject;
    private string _body;

    private AndroidJavaObject _delegate;

    public static MonoBiliPayManager GetInstance()
    {
	    	// The first call instantiates the prefab, keeps it across scene loads and takes its
	    	// component. Later calls return the same object.
	    	if(instance == null)
	    	{
			    GameObject spriteBatch =
						MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("AndroidPlugins/BiliPayManager") as GameObject) as GameObject;
				MonoBehaviour.DontDestroyOnLoad(spriteBatch);
				spriteBatch.name = "BiliPayManager";
				instance = (MonoBiliPayManager)spriteBatch.GetComponent(typeof(MonoBiliPayManager));
		}
		return instance;
	}

    virtual public void Awake()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.onevcat.uniwebview.AndroidPlugin");

        AndroidJavaObject activity = unityPlayer.CallStatic<AndroidJavaObject>(
            "getActivity");

        AndroidJavaObject handler = unityPlayer.CallStatic<AndroidJavaObject>(
            "getHandler");
        // Every later call goes through this object, so Awake must run before any other method.
        _delegate = new AndroidJavaObject("com.lanraRa.android_hsod2.ShareEnjoyDelegate", activity, handler);
    }
    
    virtual public void LoginAndPay(string productID, string price)
    {
        // int.Parse throws FormatException for a price that is not a whole number.
        _price = int.Parse(price);
        _coin = 0;
        // Each order gets a new GUID in "N" format: 32 hex digits with no hyphens.
        _tradeNo = System.Guid.NewGuid().ToString("N");
        _subject = productID;
        _body = string.Empty + PlayerGeneralLogicV2.GetUserId();
        IsLogin();
    }
	
	virtual public void InitSDK()
	{ 
        SuperDebug.Log(7, "Share Enjoy Init SDK");
        _delegate.Call("initSdk", GlobalVars.ChannelCodeA, GlobalVars.ChannelCodeB, GlobalVars.ChannelCodeC, GlobalVars.SecondaryAppKey);
	}
	
	virtual public void IsLogin()
	{ 
        SuperDebug.Log(7, "Share Enjoy IsLogin");
        _delegate.Call("isLogin");
	}
	
	virtual public void Login(string username, string mid, string access_token)
	{
        SuperDebug.Log(7, "Share Enjoy Login. Username: " + username + " MID: " + mid);
        // The native side receives the arguments as mid, username, token and app ID, an order that
        // differs from this method's parameters.
        _delegate.Call("login", mid, username, access_token, appID);
    }
	
	virtual public void Logout()
	{ 
        SuperDebug.Log(7, "Share Enjoy Logout");
        _delegate.Call("logout");
    }
	
	virtual public void Pay()
	{ 
        SuperDebug.Log(7, "Share Enjoy Pay. ProductID: " + _subject + " Price: " + _price + " UserID: " + _body);
        _delegate.Call("pay", _price, _coin, _tradeNo, _subject, _body);
    }
    
    virtual public void InitSDKCallback(string msg)
    {
        if (msg == null || msg == string.Empty)
        {
            SuperDebug.Log(7, "Share Enjoy Init SDK Callback. Msg: NULL or Empty");
            return;
        }
        SuperDebug.Log(7, "Share Enjoy Init SDK Callback. Msg: " + msg);
        Dictionary<string, string> dict = _parse(msg);
        // Every non-empty reply must carry a result key, or the indexer throws
        // KeyNotFoundException.
        string result = dict["result"];
        // On success the session is logged out; any other result starts initialisation again.
        if (result == "1")
        {
            Logout();
        }
        else
        {
            InitSDK();
        }
	}

    virtual public void IsLoginCallback(string msg)
    {
        if (msg == null || msg == string.Empty)
        {
            SuperDebug.Log(7, "Share Enjoy IsLogin Callback. Msg: NULL or Empty");
            return;
        }
        SuperDebug.Log(7, "Share Enjoy IsLogin Callback. Msg: " + msg);
        Dictionary<string, string> dict = _parse(msg);
        string result = dict["result"];
        if (result == "1")
        {
            if (dict["logined"] == "true")
            {
                Pay();
            }
            else
            {
                // The new dialog is found by tag, so the prefab must carry that tag. If a dialog
                // is already open, no new one is made.
                if (GameObject.FindWithTag("BindAccountDialog") == null)
                {
                    Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Account/BindAccountDialog")).name = "BindAccountDialog";
                    ((MonoBindAccountDialog)GameObject.FindWithTag("BindAccountDialog").GetComponent(typeof(MonoBindAccountDialog))).Init(MonoBindAccountDialog.PAY_LOGIN_TYPE);
                }
            }
        }
        else
        {
            PayFail(dict["error_msg"]);
        }
    }

    virtual public void LoginCallback(string msg)
    {
        if (msg == null || msg == string.Empty)
        {
            SuperDebug.Log(7, "Share Enjoy Login Callback. Msg: NULL or Empty");
            return;
        }
        SuperDebug.Log(7, "Share Enjoy Login Callback. Msg: " + msg);
        Dictionary<string, string> dict = _parse(msg);
        string result = dict["result"];
        if (result == "1")
        {
            Pay();
        }
        else
        {
            PayFail(dict["error_msg"]);
        }
    }

    virtual public void LogoutCallback(string msg)
    {
        if (msg == null || msg == string.Empty)
        {
            SuperDebug.Log(7, "Share Enjoy Logout Callback. Msg: NULL or Empty");
        }
        else
        {
            SuperDebug.Log(7, "Share Enjoy Logout Callback. Msg: " + msg);
            Dictionary<string, string> dict = _parse(msg);
            string result = dict["result"];
            // Any result other than "1" requests logout again.
            if (result != "1")
            {
                Logout();
            }
        }
    }

    virtual public void PayCallback(string msg)
    {
        if (msg == null || msg == string.Empty)
        {
            SuperDebug.Log(7, "Share Enjoy Pay Callback. Msg: NULL or Empty");
            return;
        }
        SuperDebug.Log(7, "Share Enjoy Pay Callback. Msg: " + msg);
        Dictionary<string, string> dict = _parse(msg);
        string result = dict["result"];
        // A result of "1", or an error_code of "6001", ends the purchase without a failure dialog.
        // error_code is read only when the result is not "1".
        if (result == "1" || dict["error_code"] == "6001")
        {
            StoreItemFrame.ClearPurchasePending();
        }
        else
        {
            PayFail(dict["error_msg"]);
        }
    }

    private void PayFail(string msg)
    {
        msg = msg != null ? msg : string.Empty;
        string errorMsg = LocalizationGeneralLogicData.WrapText(msg, 32);
        // At most one dialog is shown at a time, and the pending purchase is cleared even when no
        // dialog is made.
        if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
        {
            Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "PayFailDialog";
            ((MonoGeneralSingleButtonDialog)GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).
                Init("支付失败", errorMsg, null);
        }
        StoreItemFrame.ClearPurchasePending();
    }
    
    private Dictionary<string, string> _parse(string msg)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
 
		if (msg.Length >= 2)
		{
            // Drops the first and last characters, then splits on commas and colons, so
            // "{result:1,logined:true}" gives result→1 and logined→true. Entries without exactly
            // one colon are skipped, and a later duplicate key overwrites an earlier one. A
            // message shorter than two characters gives an empty dictionary.
            msg = msg.Substring(1, msg.Length - 2);

			string[] strArr = msg.Split(',');
			
			for (int i = 0; i < strArr.Length; i++)
			{
				string[] kv = strArr[i].Split(':');

				if (kv.Length == 2)
				{
                    dict[kv[0]] = kv[1];
				}
			}
		}
		
		return dict;
	}
}
