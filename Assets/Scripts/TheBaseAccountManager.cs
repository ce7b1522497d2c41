/*
 * Serves as the base for the per-channel account managers and as the point through which the game
 * reaches the current one. GetInstance builds a subclass chosen by GlobalVars.DefaultRetryCount on
 * first use and caches it in a static field. On every call it also makes sure a tagged
 * callback-handler object exists and is bound to that instance. Members for login, payment,
 * sharing and the like throw ABSTRACT_FUNCTION_EXCEPTION here, so a channel gets them only by
 * overriding them. The rest give defaults, some of which act only when _accountDelegate has a
 * particular delegate type.
 */
using System;
using UnityEngine;

[Serializable]
public class TheBaseAccountManager
{
    /// <summary>
    /// This is null in the base. Every member shown that uses it checks for null or tests its type
    /// first, so with no suitable delegate those members do nothing.
    /// </summary>
    protected TheBaseAccountDelegate _accountDelegate;

    protected string _accountName;

    /// <summary>
    /// _accountArg1 and _accountArg2 are the two values sent with the register failure reports.
    /// </summary>
    protected string _accountArg1;

    protected string _accountArg2;

    protected string _accountArg3;

    protected string _accountArg4;

    /// <summary>
    /// This holds the shared single instance. Once set it is never replaced, so the channel value
    /// is read only on the first successful call.
    /// </summary>
    [NonSerialized]
    private static TheBaseAccountManager _instance;

    public TheBaseAccountManager()
    {
        // Every account string starts empty rather than null, so reading the name before a login
        // yields empty text.
        _accountName = string.Empty;
        _accountArg1 = string.Empty;
        _accountArg2 = string.Empty;
        _accountArg3 = string.Empty;
        _accountArg4 = string.Empty;
    }

    public static TheBaseAccountManager GetInstance()
    {
        if (_instance == null)
        {
            // The value selects which subclass is built. For example, StateIndexReserved and
            // StateIndex25 build the same class with different regions.
            int channel = GlobalVars.DefaultRetryCount;
            if (channel == GlobalVars.StateIndexReserved)
            {
                _instance = new TheOriginalAccountManager(OriginalAccountRegion.CHINA);
            }
            else if (channel == GlobalVars.StateIndex25)
            {
                _instance = new TheOriginalAccountManager(OriginalAccountRegion.JAPAN);
            }
            else if (channel == GlobalVars.StateIndex1)
            {
                _instance = new TheBukaAccountManager();
            }
            else if (channel == GlobalVars.StateIndex2)
            {
                _instance = new TheBiliAccountManagerV2();
            }
            else if (channel == GlobalVars.StateIndex3)
            {
                _instance = new The2144AccountManagerV2();
            }
            else if (channel == GlobalVars.StateIndex5)
            {
                _instance = new TheQihooAccountManager();
            }
            else if (channel == GlobalVars.StateIndex6)
            {
                _instance = new TheUCAccountManager();
            }
            else if (channel == GlobalVars.StateIndex7)
            {
                _instance = new TheXiaoMiAccountManager();
            }
            else if (channel == GlobalVars.StateIndex8)
            {
                _instance = new TheWandouAccountManager();
            }
            else if (channel == GlobalVars.StateIndex9)
            {
                _instance = new TheDandleAccountManager();
            }
            else if (channel == GlobalVars.StateIndex10)
            {
                _instance = new TheOurpalmAccountManager();
            }
            else if (channel == GlobalVars.StateIndex11)
            {
                _instance = new TheTencentAccountManager();
            }
            else if (channel == GlobalVars.StateIndex12)
            {
                _instance = new TheTaiwanAccountManager();
            }
            else if (channel == GlobalVars.StateIndex13)
            {
                _instance = new The37WanAccountManager();
            }
            else if (channel == GlobalVars.StateIndex14)
            {
                _instance = new TheOppoAccountManager();
            }
            else if (channel == GlobalVars.StateIndex15)
            {
                _instance = new TheVivoAccountManager();
            }
            else if (channel == GlobalVars.StateIndex16)
            {
                _instance = new ThePPSAccountManager();
            }
            else if (channel == GlobalVars.StateIndex17)
            {
                _instance = new TheYYHAccountManager();
            }
            else if (channel == GlobalVars.StateIndex18)
            {
                _instance = new TheYoukuAccountManager();
            }
            else if (channel == GlobalVars.StateIndex19)
            {
                _instance = new TheDuowanAccountManager();
            }
            else if (channel == GlobalVars.StateIndex20)
            {
                _instance = new TheLenovoAccountManager();
            }
            else if (channel == GlobalVars.StateIndex24)
            {
                _instance = new TheSinaAccountManager();
            }
            else if (channel == GlobalVars.StateIndex21)
            {
                // These three values share one class and differ only in the string passed to its
                // constructor.
                _instance = new TheFacebookGooglePlayAccountManager("valradexV3");
            }
            else if (channel == GlobalVars.StateIndex22)
            {
                _instance = new TheFacebookGooglePlayAccountManager("selrivikV3");
            }
            else
            {
                if (channel != GlobalVars.StateIndex23)
                {
                    // An unrecognised value throws while _instance is still null, so each later
                    // call tries again and throws again.
                    throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
                }
                _instance = new TheFacebookGooglePlayAccountManager("selriviknaV3");
            }
        }

        // This check runs on every call, not only the first, so a handler destroyed later is
        // recreated and rebound; it is skipped once APPLICATION_QUIT is set.
        if (GameObject.FindWithTag("AccountCallbackHandler") == null && !MonoBaseState.APPLICATION_QUIT)
        {
            UnityEngine.Object gameObject =
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Account/AccountCallbackHandler"));
            // The loaded prefab must carry the AccountCallbackHandler tag, because the handler is
            // then found by tag; without the tag, FindWithTag returns null and GetComponent is
            // called on null.
            gameObject.name = "AccountCallbackHandler";
            ((MonoAccountCallbackHandler)GameObject.FindWithTag("AccountCallbackHandler")
                .GetComponent(typeof(MonoAccountCallbackHandler))).SetAccountManager(_instance);
        }

        // Returns the cached instance even when the handler step was skipped during quit.
        return _instance;
    }

    /// <summary>
    /// Both reports send _accountArg1 and _accountArg2 and differ only in their first argument.
    /// </summary>
    protected virtual void ReportRegisterWriteFailed()
    {
        RequestStatusManager.SendRegister(RegisterWritePacket.mlc, _accountArg1,
            _accountArg2);
    }

    protected virtual void ReportRegisterReadFailed()
    {
        RequestStatusManager.SendRegister(RegisterWritePacket.mlb, _accountArg1,
            _accountArg2);
    }

    public virtual bool IsThirdPartyChannel()
    {
        int channel = GlobalVars.DefaultRetryCount;
        // Returns true for StateIndex3, StateIndex5 through StateIndex20, and StateIndex24.
        // StateIndex1, 2, 21 to 23, 25 and StateIndexReserved count as not third-party.
        return channel == GlobalVars.StateIndex5
               || channel == GlobalVars.StateIndex6
               || channel == GlobalVars.StateIndex7
               || channel == GlobalVars.StateIndex8
               || channel == GlobalVars.StateIndex9
               || channel == GlobalVars.StateIndex10
               || channel == GlobalVars.StateIndex11
               || channel == GlobalVars.StateIndex12
               || channel == GlobalVars.StateIndex13
               || channel == GlobalVars.StateIndex14
               || channel == GlobalVars.StateIndex15
               || channel == GlobalVars.StateIndex16
               || channel == GlobalVars.StateIndex17
               || channel == GlobalVars.StateIndex18
               || channel == GlobalVars.StateIndex19
               || channel == GlobalVars.StateIndex20
               || channel == GlobalVars.StateIndex24
               || channel == GlobalVars.StateIndex3;
    }

    public virtual bool IsOriginalLoginAllowed()
    {
        return !IsThirdPartyChannel() && ServerGeneralLogic.rgn();
    }

    public virtual bool IsPlatformLoginAllowed()
    {
        // StateIndex10 is the one third-party value allowed here. For StateIndex10, original login
        // is false while this method returns rgn(); for StateIndex1, both methods return rgn().
        return ServerGeneralLogic.rgn()
               && (!IsThirdPartyChannel() || GlobalVars.DefaultRetryCount == GlobalVars.StateIndex10);
    }

    public virtual string GetAccountName()
    {
        return _accountName;
    }

    public virtual MonoAccountCallbackHandler GetCallbackHandler()
    {
        // FindWithTag returns null when no tagged object is active, so in that case this throws a
        // NullReferenceException rather than returning null.
        return
            (MonoAccountCallbackHandler)GameObject.FindWithTag("AccountCallbackHandler").GetComponent(
                typeof(MonoAccountCallbackHandler));
    }

    public virtual void Login()
    {
        // Calling this, or any other member that throws ABSTRACT_FUNCTION_EXCEPTION, fails unless
        // the instance's class overrides it.
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void SetUserId(string userId)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void Logout()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void Authenticate(string accountId, string sessionToken)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    protected virtual void ResetSession()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void SetServerUrl(string url)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void ShowPaymentView()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void SubmitPayment(string itemId, string itemName, string amount, string extra)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    protected virtual void OnPaymentDone()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void SetRoleName(string roleName)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void ShowCommunity()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void SendInvite(string title, string message)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    protected virtual void OnInviteDone()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void SetPlayerLevel(string level)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void ReportLevelUp(string roleId, string level, float value)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void SetAccountExtra(string value)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void Share()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void OpenForum()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void ShowAccountCenter()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void ShowBindView()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void ShowRecharge()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void ShowAgreement()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void RefreshBank()
    {
        // Both calls are static on BankGeneralLogicV2, so the same refresh runs whichever subclass
        // is active unless that subclass overrides this method.
        if (!BankGeneralLogicV2.qwm()) return;
        BankGeneralLogicV2.juh();
    }

    public virtual bool IsSupported()
    {
        // Every channel counts as supported unless its class overrides this method.
        return true;
    }

    /// <summary>
    /// The SDK's pay answer, as the callback handler passes it on; channels that answer through
    /// PayFinishedCallBack get it there.
    /// </summary>
    public virtual void IAPFinishedCallBack(string param)
    {
        PayFinishedCallBack(param);
    }

    /// <summary>
    /// Whatever the answer, the purchase is no longer pending, so the store takes clicks again.
    /// </summary>
    public virtual void PayFinishedCallBack(string param)
    {
        StoreItemFrame.ClearPurchasePending();
    }

    public virtual void showPausePage()
    {
        // Does nothing while _accountDelegate is null, so userBrand is also silent in that case.
        if (_accountDelegate != null) _accountDelegate.showPausePage();
    }

    /// <summary>
    /// Called when the game comes back from a short pause: the channel's pause page is shown.
    /// </summary>
    public virtual void userBrand()
    {
        showPausePage();
    }

    public virtual bool IsShowingLoginButton()
    {
        // The login button follows the original-login rule exactly, so it is hidden for all
        // third-party values and whenever rgn() is false.
        return IsOriginalLoginAllowed();
    }

    public virtual void InviteFacebookFriends()
    {
        // Acts only through ShowInviteView, so nothing happens unless the delegate has the type
        // tested there.
        ShowInviteView();
    }

    public virtual void SetGameInfoOne()
    {
        // SetGameInfoOne and SetGameInfoTwo differ only in the first argument, 1 or 2. The id and
        // level become text by concatenating string.Empty; for example, level 12 gives "12".
        if (_accountDelegate is TheOurpalmAccountDelegate)
            (_accountDelegate as TheOurpalmAccountDelegate).setGameInfo(1,
                ServerGeneralLogic.ktu(),
                PlayerGeneralLogicV2.GetUserId() + string.Empty,
                PlayerGeneralLogicV2.GetExpLevel() + string.Empty);
    }

    public virtual void SetGameInfoTwo()
    {
        if (_accountDelegate is TheOurpalmAccountDelegate)
            (_accountDelegate as TheOurpalmAccountDelegate).setGameInfo(2,
                ServerGeneralLogic.ktu(),
                PlayerGeneralLogicV2.GetUserId() + string.Empty,
                PlayerGeneralLogicV2.GetExpLevel() + string.Empty);
    }

    public virtual void ShowInviteView()
    {
        SuperDebug.Log(16, "TheTaiwanAccountManager.ShowInviteView");
        // Sends rgh() together with the user id and level as strings, and does nothing for other
        // delegate types.
        if (_accountDelegate is TheTaiwanAccountDelegate)
        {
            (_accountDelegate as TheTaiwanAccountDelegate)
                .showInviteView(ServerGeneralLogic.rgh(),
                    PlayerGeneralLogicV2.GetUserId() + string.Empty,
                    PlayerGeneralLogicV2.GetExpLevel() + string.Empty);
        }
    }

    public virtual void ShareToFacebook(string text, string appDownloadUrl)
    {
        SuperDebug.Log(16,
            "TheTaiwanAccountManager.FBShare text=" + text + " appDownLoadUrl=" + appDownloadUrl);
        if (_accountDelegate is TheTaiwanAccountDelegate)
        {
            // The title comes from localized text 10360, and the two fixed strings after the URL
            // are passed to the delegate unchanged.
            string title = LocalizationGeneralLogicData.GetText(10360);
            (_accountDelegate as TheTaiwanAccountDelegate)
                .fBShare(title, text, appDownloadUrl, "TheTaiwanAccountManager", "FBShareDone");
        }
    }

    public virtual void OnShareDone()
    {
        // Only writes a log line and changes no state.
        SuperDebug.Log(16, "TheTaiwanAccountManager.FBShareDone");
    }

    public virtual void SetDuowanLevel()
    {
        // Unlike the other delegate calls, this one passes the level as a number and turns only
        // the user id into a string.
        if (_accountDelegate is TheDuoWanAccountDelegate)
            (_accountDelegate as TheDuoWanAccountDelegate).setLevel(PlayerGeneralLogicV2.GetExpLevel(),
                PlayerGeneralLogicV2.GetUserId() + string.Empty);
    }
}
