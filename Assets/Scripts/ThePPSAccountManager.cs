/*
 * Connects the shared account-manager interface to the PPS SDK wrapper, which the constructor
 * creates and stores in _accountDelegate. Login only starts SDK initialization, and the SDK
 * replies through methods named on AccountCallbackHandler. SetServerUrl then either marks the
 * account ready or restarts login. ReportLevelUp opens an SDK payment, and PayFinishedCallBack
 * shows an error dialog when that payment reports failure. Most other overrides are empty, and the
 * toolbar, pause-page and exit calls go straight to the SDK.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ThePPSAccountManager : TheBaseAccountManager
{
	[System.NonSerialized]
	static private float m_resetPriceRatio = 1.0f;

	public ThePPSAccountManager()
	{
		this._accountDelegate = new ThePPSAccountDelegate();
	}

	public override void Login ()
	{
		this._accountDelegate.init(GlobalVars.IsSignatureLogEnabled, "AccountCallbackHandler", "InitFinishedCallBack", null);
	}
	
	public override void SetUserId (string playerUID)
	{
		this.Logout();
	}
	
	/// <summary>
	/// Starts SDK login again with empty credentials; both SetUserId and a failed SetServerUrl come
	/// here.
	/// </summary>
	public override void Logout ()
	{
		this._accountDelegate.login("AccountCallbackHandler", "LoginTestFinishedCallBack", string.Empty, string.Empty, null);
	}
	
	public override void Authenticate (string strUsername, string strPassword)
	{
	}
	
	protected override void ResetSession ()
	{
	}
	
	public override void SetServerUrl (string result)
	{
		int _iResult = 0;
		// Only the integer 1 counts as success. "1" marks the account ready, while "0", "" or
		// "abc" fall to the else branch and restart login.
		if (int.TryParse(result, out _iResult) && _iResult == 1) {
			this._accountName = string.Empty;

			// Format "N" gives 32 hex digits with no hyphens, so each ready account gets a fresh
			// token.
			this._accountArg1 = Guid.NewGuid().ToString("N");
			this._accountArg2 = this._accountDelegate.getUid();

			TheBaseAccountManager.GetInstance().GetCallbackHandler().SetAccountReady(true, new CompilerGenerated.ButtonCallback(this.ReportRegisterWriteFailed));
		} else {
			Logout();
		}
	}
	
	public override void ShowPaymentView ()
	{
	}
	
	public override void SubmitPayment (string productId, string productName, string price, string extra)
	{
	}
	
	protected override void OnPaymentDone ()
	{
	}
	
	public override void SetRoleName (string roleName)
	{
	}
	
	public override void ShowCommunity ()
	{
	}
	
	public override void SendInvite (string friendId, string message)
	{
	}
	
	protected override void OnInviteDone ()
	{
	}
	
	public override void SetPlayerLevel (string level)
	{
	}
	
	public override void ReportLevelUp (string productId, string productName, float price)
	{
		int _channel = GlobalVars.DefaultPortNumber;
		// The payment starts only when the configured channel equals ModeIndex20; on any other
		// channel this method does nothing.
		if (_channel == GlobalVars.ModeIndex20) {
			this._accountDelegate.pay(productId, productName, price * m_resetPriceRatio, Guid.NewGuid().ToString("N"), PlayerGeneralLogicV2.GetUserId() + string.Empty, ServerGeneralLogic.GetIP() + "/pps", "AccountCallbackHandler", "PayFinishedCallBack", null);
		}
	}
	
	public override void PayFinishedCallBack (string info)
	{
		int _result = 0;
		// Failure means a result of 0 or text that does not parse, such as null or empty. Any
		// other integer, including a negative one, is ignored here.
		if (int.TryParse(info, out _result) == false || _result == 0)
		{
			StoreItemFrame.ClearPurchasePending();
			// The tag check stops a repeated failure from stacking a second dialog. The lookup
			// after Instantiate finds the new object by its tag, so the prefab must carry that
			// tag.
			if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
			{
				GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";
				GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent<MonoGeneralSingleButtonDialog>().Init(10188, 10189, null);
			}
		}
	}
	
	public override void Share ()
	{
		this._accountDelegate.showToolBar();
	}
	
	public override void OpenForum ()
	{
		this._accountDelegate.hideToolBar();
	}
	
	public override void showPausePage ()
	{
		this._accountDelegate.showPausePage();
	}
	
	public override void ShowBindView ()
	{
	}
	
	public override void ShowRecharge ()
	{
		this.ShowAgreement();
	}
	
	public override void ShowAgreement ()
	{
		this._accountDelegate.exit();
	}
}
