using System;
using UnityEngine;
using CompilerGenerated;

/// <summary>
/// The game's own account, with no channel SDK: the player logs in or binds a user name and
/// password that the game's server checks, through the register request.
/// </summary>
[Serializable]
public class TheOriginalAccountManager : TheBaseAccountManager
{
    private OriginalAccountRegion _region;

    public TheOriginalAccountManager(OriginalAccountRegion region)
    {
        _region = region;
    }

    /// <summary>
    /// The device logs in with its uuid when the network connects; only the saved token is read.
    /// </summary>
    public override void Login()
    {
        AccountGeneralLogic.InitTokenTimeStamp();
    }

    /// <summary>
    /// The login button of the index page: opens the dialog for another account.
    /// </summary>
    public override void Logout()
    {
        ShowAccountDialog(true);
    }

    public override void Authenticate(string userName, string password)
    {
        SetAccount(userName, password);
        GetCallbackHandler().SetAccountReady(true, new ButtonCallback(ReportRegisterWriteFailed));
    }

    /// <summary>
    /// Binds the user name and password to the account the device is logged in with.
    /// </summary>
    public override void SendInvite(string userName, string password)
    {
        SetAccount(userName, password);
        GetCallbackHandler().SetAccountReady(true, new ButtonCallback(ReportRegisterReadFailed));
    }

    /// <summary>
    /// A login made on the account web page, handed back with its user name and password.
    /// </summary>
    public override void SubmitPayment(string userName, string password, string confirm, string email)
    {
        Authenticate(userName, password);
    }

    public override void ShowCommunity()
    {
        ShowAccountDialog(false);
    }

    /// <summary>
    /// The setup page's account button: the account page takes the setup page's place (its back
    /// makes the setup page again) and opens the dialog to bind the account played with.
    /// </summary>
    public override void ShowBindView()
    {
        ((MonoSetupPageManager)GameObject.Find("SetupPageManager").GetComponent(typeof(MonoSetupPageManager))).Destroy();
        AccountGeneralLogic.OpenAccountPage();
    }

    /// <summary>
    /// A purchase goes to the store's billing, which answers the callback handler.
    /// </summary>
    public override void ReportLevelUp(string productId, string productName, float price)
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        new GoogleBillingV3Delegate().Pay(activity, GlobalVars.IsSignatureLogEnabled, GetPayNotifyUrl(), productId, PlayerGeneralLogicV2.GetUserId() + string.Empty);
    }

    protected virtual string GetPayNotifyUrl()
    {
        return ServerGeneralLogic.ktu() + (_region == OriginalAccountRegion.JAPAN ? "/google_jp" : "/google");
    }

    /// <summary>
    /// The game's own account has no tool bar to show on resume or hide on pause.
    /// </summary>
    public override void Share()
    {
    }

    public override void OpenForum()
    {
    }

    public override void showPausePage()
    {
    }

    public override void ShowAgreement()
    {
        Application.Quit();
    }

    private void SetAccount(string userName, string password)
    {
        _accountName = userName;
        _accountArg1 = userName;
        _accountArg2 = EncryptedPlayerPrefsV2.Encrypt(password);
    }

    /// <summary>
    /// Opens the account dialog to log in with another account, or to bind the one played with.
    /// </summary>
    protected virtual void ShowAccountDialog(bool login)
    {
        if (GameObject.FindWithTag("BindAccountDialog") != null) return;
        UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Account/BindAccountDialog")).name = "BindAccountDialog";
        ((MonoBindAccountDialog)GameObject.FindWithTag("BindAccountDialog").GetComponent(typeof(MonoBindAccountDialog))).Init(login ? MonoBindAccountDialog.LOGIN_TYPE : MonoBindAccountDialog.BIND_TYPE);
    }
}
