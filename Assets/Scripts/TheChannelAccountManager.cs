using System;
using UnityEngine;
using CompilerGenerated;

/// <summary>
/// A channel whose SDK logs the player in and takes payments: the SDK answers the callback
/// handler, and a logged-in SDK user is registered with the game's server under a fresh id.
/// </summary>
[Serializable]
public class TheChannelAccountManager : TheBaseAccountManager
{
    private string _notifyPath;

    public TheChannelAccountManager(TheBaseAccountDelegate accountDelegate, string notifyPath)
    {
        _accountDelegate = accountDelegate;
        _notifyPath = notifyPath;
    }

    public override void Login()
    {
        _accountDelegate.init(GlobalVars.IsSignatureLogEnabled, "AccountCallbackHandler", "InitFinishedCallBack", null);
    }

    public override void SetUserId(string initResult)
    {
        Logout();
    }

    public override void Logout()
    {
        _accountDelegate.login("AccountCallbackHandler", "LoginTestFinishedCallBack", string.Empty, string.Empty, null);
    }

    /// <summary>
    /// The SDK's login answer: 1 is a logged-in user; anything else asks the SDK again.
    /// </summary>
    public override void SetServerUrl(string param)
    {
        int result = 0;
        if (int.TryParse(param, out result) && 1 == result)
        {
            _accountName = string.Empty;
            _accountArg1 = Guid.NewGuid().ToString("N");
            _accountArg2 = _accountDelegate.getUid();
            GetCallbackHandler().SetAccountReady(true, new ButtonCallback(ReportRegisterWriteFailed));
        }
        else
        {
            Logout();
        }
    }

    public override void ReportLevelUp(string productId, string productName, float price)
    {
        _accountDelegate.pay(productId, productName, price, Guid.NewGuid().ToString("N"), PlayerGeneralLogicV2.GetUserId() + string.Empty, ServerGeneralLogic.ktu() + _notifyPath, "AccountCallbackHandler", "PayFinishedCallBack", null);
    }

    /// <summary>
    /// 0 is a paid order: the purchase is no longer pending and the player is told; other answers
    /// keep it pending.
    /// </summary>
    public override void IAPFinishedCallBack(string param)
    {
        int result = 0;
        if (int.TryParse(param, out result) && 0 != result)
        {
            return;
        }
        StoreItemFrame.ClearPurchasePending();
        if (null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
        {
            GameObject dialog = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"));
            dialog.name = "GeneralSingleButtonDialog";
            MonoGeneralSingleButtonDialog script = (MonoGeneralSingleButtonDialog)dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog));
            if (script)
            {
                script.Init(10188, 10189, null);
            }
        }
    }

    public override void Share()
    {
        _accountDelegate.showToolBar();
    }

    public override void OpenForum()
    {
        _accountDelegate.hideToolBar();
    }

    public override void ShowAgreement()
    {
        _accountDelegate.exit();
    }
}
