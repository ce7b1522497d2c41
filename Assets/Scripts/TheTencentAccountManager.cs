/*
 * Connects the shared account-manager interface to the Tencent SDK wrapper, which the constructor
 * creates in _accountDelegate. Login initializes the SDK, and SetServerUrl completes the account
 * on the result "1" or otherwise starts login again. ReportLevelUp opens a payment with empty
 * notify address and callback names, while PayFinishedCallBack shows a dialog on failure.
 * ShowRecharge asks for quit confirmation and ShowAgreement quits the application, and the toolbar
 * and pause-page calls go straight to the SDK.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TheTencentAccountManager : TheBaseAccountManager
{
	public TheTencentAccountManager()
	{
		this._accountDelegate = new TheTencentAccountDelegate();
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
	/// Starts SDK login again with empty credentials; SetUserId and a failed SetServerUrl both come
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
		// Exactly 1 means ready; "0", empty or non-numeric results call Logout, which starts login
		// again.
		if (int.TryParse(result, out _iResult) && _iResult == 1) {
			this._accountName = string.Empty;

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
		// Pays only on the channel equal to ModeIndex15. Unlike the other managers, it passes
		// empty strings for the notify address and for the callback handler and method names.
		if (_channel == GlobalVars.ModeIndex15) {
			this._accountDelegate.pay(productId, productName, price, Guid.NewGuid().ToString("N"), PlayerGeneralLogicV2.GetUserId() + string.Empty, string.Empty, string.Empty, string.Empty, null);
		}
	}
	
	public override void PayFinishedCallBack (string info)
	{
		int _result = 0;
		// A result of 0 or text that does not parse counts as failure; other integers do nothing
		// here.
		if (int.TryParse(info, out _result) == false || _result == 0)
		{
			StoreItemFrame.ClearPurchasePending();
			// Creates the dialog only when none is tagged yet; the next lookup finds it by that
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
		// A second request while the quit dialog is open does not create another.
		if (!GameObject.FindWithTag("QuitConfirmDialog"))
			GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/QuitConfirmDialog")).name = "QuitConfirmDialog";
	}
	
	public override void ShowAgreement ()
	{
		GeneralLogicManagerV2.QuitApplication();
	}
}
