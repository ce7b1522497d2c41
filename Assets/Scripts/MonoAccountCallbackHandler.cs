/*
 * Receives platform SDK results and turns account request outcomes into on-screen dialogs for the
 * whole session. Account managers give their SDK delegate the object name AccountCallbackHandler
 * plus one of the four string callback methods at the bottom. Each of those callbacks forwards its
 * string to the manager set through SetAccountManager. Update polls RequestStatusManager every
 * frame for the register and phone-sync requests, returns each finished request to idle and shows
 * a success or failure dialog. A manager that calls SetAccountReady(true, callback) has that
 * callback run from Update once the network manager reports a connection.
 */
using System;
using UnityEngine;
using CompilerGenerated;

#pragma warning disable 109

[Serializable]
public class MonoAccountCallbackHandler : MonoBehaviour {

	/// <summary>
	/// Assigned by SetAccountManager; the string callbacks at the bottom use it without a null
	/// check, so it must be set before the SDK reports back.
	/// </summary>
	private TheBaseAccountManager _accountManager = null;

	/// <summary>
	/// Written only by SetAccountReady and read by Update, together with _callback.
	/// </summary>
	private bool _accountReady = false;

	private Boo.Lang.ICallable _callback = null;

  public MonoAccountCallbackHandler() {
  }

	/// <summary>
	/// The INDEX_ ids are used while an IndexLoading object exists; the plain set below is used
	/// otherwise.
	/// </summary>
	[NonSerialized]
	private static int INDEX_BIND_SUCCESS_TITLE = 10222;

	[NonSerialized]
	private static int INDEX_BIND_SUCCESS_CONTENT = 10456;

	[NonSerialized]
	private static int INDEX_BIND_SUCCESS_CONFIRM = 10006;

	[NonSerialized]
	private static int INDEX_BIND_FAIL_TITLE = 10216;

	[NonSerialized]
	private static int INDEX_BIND_FAIL_CONFIRM = 10006;

	[NonSerialized]
	private static int INDEX_BIND_FAIL_CONTENT = 10386;

	[NonSerialized]
	private static int INDEX_ACCOUNT_PROMPT = 10798;

	/// <summary>
	/// These conditional ids are fixed once, when the static fields initialise, from
	/// GlobalVars.DefaultRetryCount versus GlobalVars.StateIndex3; later changes to those values do
	/// not switch them.
	/// </summary>
	[NonSerialized]
	private static int BIND_SUCCESS_TITLE = (GlobalVars.DefaultRetryCount != GlobalVars.StateIndex3) ? 10206 : 10431; //10206

	[NonSerialized]
	private static int BIND_SUCCESS_CONTENT = 10207;

	[NonSerialized]
	private static int BIND_SUCCESS_CONFIRM = 10006;

	[NonSerialized]
	private static int BIND_FAIL_TITLE = (GlobalVars.DefaultRetryCount != GlobalVars.StateIndex3) ? 10208 : 10439; //10208

	[NonSerialized]
	private static int BIND_FAIL_CONFIRM = 10006;

	[NonSerialized]
	private static int BIND_FAIL_CONTENT = (GlobalVars.DefaultRetryCount != GlobalVars.StateIndex3) ? 10223 : 10440;

	/// <summary>
	/// ALREADY_BOUND_CONTENT and OLD_PLAYER_CONTENT have no index variant and serve both screens.
	/// </summary>
	[NonSerialized]
	private static int ALREADY_BOUND_CONTENT = (GlobalVars.DefaultRetryCount != GlobalVars.StateIndex3) ? 10224 : 10441;

	[NonSerialized]
	private static int OLD_PLAYER_CONTENT = 10225;

	/// <summary>
	/// The phone-sync dialogs borrow the bind confirm and fail-title ids and ignore the
	/// IndexLoading check.
	/// </summary>
	[NonSerialized]
	private static int PHONE_SYNC_SUCCESS_TITLE = 10436; //10436

	[NonSerialized]
	private static int PHONE_SYNC_SUCCESS_CONTENT = 10406; //10406

	[NonSerialized]
	private static int PHONE_SYNC_FAIL_CONTENT = 10407; //10407

  public virtual void Awake() {
    // Keeps the handler across scene loads, so the named SDK callbacks and the polling in Update
    // still find it after a scene change.
    DontDestroyOnLoad(this);
  }

  public virtual void SetAccountManager(TheBaseAccountManager accountManager) {
    _accountManager = accountManager;
  }

  public virtual void Update() {
	// Evaluated once per frame; it decides both whether a bind result logs out and which text set
	// the dialogs use.
	bool isIndex = null != GameObject.Find("IndexLoading");
    if ((RequestStatusManager.IsDone(RequestStatusManager.RegisterRequest) == true)) {
		if (isIndex) {
			MonoNetworkManagerV2.GetInstance().Logout();
		}
		// Setting idle before building the dialog makes this branch run once per result; if a
		// GeneralSingleButtonDialog-tagged object already exists, the result is used up with no
		// dialog.
		RequestStatusManager.SetIdle(RequestStatusManager.RegisterRequest);
		if (null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{	
			GameObject pGameObject = (GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"));
			MonoGeneralSingleButtonDialog script = (MonoGeneralSingleButtonDialog) pGameObject.GetComponent(typeof(MonoGeneralSingleButtonDialog));
			if (script) {
				script.Init(isIndex ? INDEX_BIND_SUCCESS_TITLE : BIND_SUCCESS_TITLE, isIndex ? INDEX_BIND_SUCCESS_CONTENT : BIND_SUCCESS_CONTENT, isIndex ? INDEX_BIND_SUCCESS_CONFIRM : BIND_SUCCESS_CONFIRM, new ButtonCallback(BindSuccessCallBack));
			}
			pGameObject.name = "BindSuccessDialog";	
		}
    }
    else if (RequestStatusManager.IsRefused(RequestStatusManager.RegisterRequest) == true) {
			if (isIndex) {
				MonoNetworkManagerV2.GetInstance().Logout();
			}
			RequestStatusManager.SetIdle(RequestStatusManager.RegisterRequest);
			if (null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{	
				int pDialogContent = default(int);
				// BindNotifyCount maps to the generic fail text, UserNameIndex to the
				// already-bound text, and LastNotifyBindTimeIndex to the old-player text. Any
				// other code throws, and since the status is already idle the throw happens once
				// rather than every frame.
				int errorCode = RequestStatusManager.GetValue(RequestStatusManager.RegisterRequest);
				if (AccountGeneralLogic.BindNotifyCount == errorCode) {
					pDialogContent = isIndex ? INDEX_BIND_FAIL_CONTENT : BIND_FAIL_CONTENT;
				} else if (AccountGeneralLogic.UserNameIndex == errorCode ) {
					pDialogContent = ALREADY_BOUND_CONTENT;
				} else if (AccountGeneralLogic.LastNotifyBindTimeIndex == errorCode) {
					pDialogContent = OLD_PLAYER_CONTENT;
				}
				else {
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
				GameObject pGameObject = (GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"));
				MonoGeneralSingleButtonDialog script = (MonoGeneralSingleButtonDialog) pGameObject.GetComponent(typeof(MonoGeneralSingleButtonDialog));
				if (script) {
					script.Init(isIndex ? INDEX_BIND_FAIL_TITLE : BIND_FAIL_TITLE, pDialogContent, isIndex ? INDEX_BIND_FAIL_CONFIRM : BIND_FAIL_CONFIRM, new ButtonCallback(BindFailCallBack));
				}
				pGameObject.name = "BindFailDialog";						
			}
    }
			
	// Checked separately from the register request, so both results can be handled in the same
	// frame.
	if (RequestStatusManager.IsDone(RequestStatusManager.SyncPhoneNumRequest) == true) {
		RequestStatusManager.SetIdle(RequestStatusManager.SyncPhoneNumRequest);
		if (null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{	
			GameObject pGameObject = (GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"));
			MonoGeneralSingleButtonDialog script = (MonoGeneralSingleButtonDialog) pGameObject.GetComponent(typeof(MonoGeneralSingleButtonDialog));
			if (script) {
				script.Init(PHONE_SYNC_SUCCESS_TITLE, PHONE_SYNC_SUCCESS_CONTENT, BIND_SUCCESS_CONFIRM, new ButtonCallback(BindSuccessCallBack));
			}
			pGameObject.name = "BindSuccessDialog";	
		}
	}
	else if (RequestStatusManager.IsRefused(RequestStatusManager.SyncPhoneNumRequest) == true) {
		RequestStatusManager.SetIdle(RequestStatusManager.SyncPhoneNumRequest);
		if (null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{	
			GameObject pGameObject = (GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"));
			MonoGeneralSingleButtonDialog script = (MonoGeneralSingleButtonDialog) pGameObject.GetComponent(typeof(MonoGeneralSingleButtonDialog));
			if (script) {
				script.Init(BIND_FAIL_TITLE, PHONE_SYNC_FAIL_CONTENT, BIND_FAIL_CONFIRM, new ButtonCallback(BindFailCallBack));
			}
			pGameObject.name = "BindFailDialog";						
		}
	}
			
    // While disconnected, this starts a reconnect with auto-login off and returns with the flag
    // still set, so the check repeats each frame until connected. If a LevelLowDialog is open, the
    // reconnect is skipped and the callback runs anyway.
    if (true == _accountReady) {
      if (MonoNetworkManagerV2.GetInstance().IsConnected() == false) {
        if (null == GameObject.FindWithTag("LevelLowDialog"))
        {
				MonoNetworkManagerV2.GetInstance().SetAutoLoginFlag(false);
				MonoNetworkManagerV2.GetInstance().Connect();
				return;
        }
      }
      // The flag is cleared before the call, so a callback that calls SetAccountReady again keeps
      // its new state.
      _accountReady = false;
      _callback.Call(new object[0]);
    }
  }

  /// <summary>
  /// callback must be non-null whenever ready is true, because Update invokes it without a check.
  /// </summary>
  public virtual void SetAccountReady(bool ready, Boo.Lang.ICallable callback) {
    _accountReady = ready;
    _callback = callback;
  }

		/// <summary>
		/// On the IndexLoading screen the login button is shown again unless the channel is
		/// third-party; otherwise an open account page is re-initialised.
		/// </summary>
		public virtual void BindSuccessCallBack() {
			if (GameObject.Find("IndexLoading")) {
				if (!TheBaseAccountManager.GetInstance().IsThirdPartyChannel()) {
					((MonoTheIndex) GameObject.Find("IndexLoading").GetComponent(typeof(MonoTheIndex))).ShowLoginButton();
				}
	    }
	    else if (GameObject.Find("AccountPageManager")) {
	      ((MonoAccountPageManager) GameObject.Find("AccountPageManager").GetComponent(typeof(MonoAccountPageManager))).Init();
	    }
		}

		/// <summary>
		/// Only third-party channels react, by setting MonoTheIndex.NEVER_LOGIN.
		/// </summary>
		public virtual void BindFailCallBack () {
			if (TheBaseAccountManager.GetInstance().IsThirdPartyChannel()) {
				MonoTheIndex.NEVER_LOGIN = true;
			}
		}

  /// <summary>
  /// Each SDK result arrives here as a string and goes to a manager method with a different name;
  /// for example, the init result goes to SetUserId and the login result to SetServerUrl.
  /// </summary>
  public virtual void InitFinishedCallBack(string param) {
    _accountManager.SetUserId(param);
  }

  public virtual void LoginTestFinishedCallBack(string param) {
    _accountManager.SetServerUrl(param);
  }

  public virtual void BindTestFinishedCallBack(string param) {
    _accountManager.SetPlayerLevel(param);
  }

  /// <summary>
  /// The manager's IAPFinishedCallBack treats 0 as a completed payment.
  /// </summary>
  public virtual void PayFinishedCallBack(string param) {
    _accountManager.IAPFinishedCallBack(param);
  }
}
#pragma warning restore 109
