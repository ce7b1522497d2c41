using System;
using UnityEngine;

/// <summary>
/// A channel that logs in with the game's own account through its own dialog, where a new
/// account is registered after a second check.
/// </summary>
[Serializable]
public class The2144AccountManagerV2 : TheOriginalAccountManager
{
    public The2144AccountManagerV2()
        : base(OriginalAccountRegion.CHINA)
    {
    }

    /// <summary>
    /// A third-party channel: the index waits until the player logs in through the dialog.
    /// </summary>
    public override void Login()
    {
        base.Login();
        ShowAccountDialog(true);
    }

    /// <summary>
    /// The dialog's register mode: the new user name and password are bound to the account.
    /// </summary>
    public override void SubmitPayment(string userName, string password, string confirm, string email)
    {
        SendInvite(userName, password);
    }

    protected override void ShowAccountDialog(bool login)
    {
        if (GameObject.FindWithTag("2144BindAccountDialog") != null) return;
        UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Account/2144BindAccountDialog")).name = "2144BindAccountDialog";
        ((Mono2144BindAccountDialog)GameObject.FindWithTag("2144BindAccountDialog").GetComponent(typeof(Mono2144BindAccountDialog))).Init(login ? Mono2144BindAccountDialog.LOGIN_TYPE : Mono2144BindAccountDialog.BIND_TYPE);
    }
}
