using System;
using UnityEngine;

/// <summary>
/// The game's own account in the builds that sign in and invite through Facebook and pay through
/// Google Play; the builds differ only by their app name.
/// </summary>
[Serializable]
public class TheFacebookGooglePlayAccountManager : TheOriginalAccountManager
{
    private string _appName;

    private AndroidJavaObject _facebook;

    public TheFacebookGooglePlayAccountManager(string appName)
        : base(OriginalAccountRegion.JAPAN)
    {
        _appName = appName;
        _facebook = new AndroidJavaObject("com.lorronix.channelsdk.FacebookSDK");
    }

    public override void InviteFacebookFriends()
    {
        _facebook.Call("inviteFriends", _appName, PlayerGeneralLogicV2.GetUserId() + string.Empty);
    }

    public override void ShareToFacebook(string text, string appDownloadUrl)
    {
        _facebook.Call("share", LocalizationGeneralLogicData.GetText(10360), text, appDownloadUrl, "AccountCallbackHandler", "FBShareDone");
    }

    protected override string GetPayNotifyUrl()
    {
        return ServerGeneralLogic.ktu() + "/" + _appName;
    }
}
