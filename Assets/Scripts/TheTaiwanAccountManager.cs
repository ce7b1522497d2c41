/*
 * Connects the shared account-manager interface to the Taiwan SDK wrapper, which the constructor
 * creates in _accountDelegate. Login initializes the SDK and resets the toolbar flag. SetServerUrl
 * either marks the account ready or starts login again, and failures reported to
 * PayFinishedCallBack raise a dialog. RefreshBank is the only payment path here: for members it
 * builds a monthly-card JSON from the remote store items and hands it to pay together with a user
 * JSON from BuildUserJson. ShowRecharge opens a quit-confirmation dialog, ShowAgreement quits, and
 * IsSupported reports false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class TheTaiwanAccountManager : TheBaseAccountManager
{
	/// <summary>
	/// Set after the first toolbar display; only Login sets it back to false.
	/// </summary>
	private bool isToolBarShown;

	public TheTaiwanAccountManager()
	{
		this._accountDelegate = new TheTaiwanAccountDelegate();
	}
	
	public override void Login ()
	{
		this._accountDelegate.init(GlobalVars.IsSignatureLogEnabled, "AccountCallbackHandler", "InitFinishedCallBack", null);
		isToolBarShown = false;
	}
	
	public override void SetUserId (string playerUID)
	{
		this.Logout();
	}
	
	/// <summary>
	/// Starts SDK login again with empty credentials; SetUserId and a failed SetServerUrl both call
	/// here.
	/// </summary>
	public override void Logout ()
	{
		System.Collections.IEnumerator _enumerator = this._accountDelegate.login("AccountCallbackHandler", "LoginTestFinishedCallBack", string.Empty, string.Empty, null);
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
		// Only the parsed value 1 marks the account ready; any other value or unparseable text
		// starts login again.
		if (int.TryParse(result, out _iResult) && _iResult == 1)
		{
			this._accountName = string.Empty;

			this._accountArg1 = System.Guid.NewGuid().ToString("N");
			this._accountArg2 = this._accountDelegate.getUid();

			TheBaseAccountManager.GetInstance().GetCallbackHandler().SetAccountReady(true, new CompilerGenerated.ButtonCallback(this.ReportRegisterWriteFailed));
		}
		else
		{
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
	}
	
	public override void PayFinishedCallBack (string info)
	{
		SuperDebug.Log(SuperDebug.IAP, "~~ Taiwan pay callback :" + info);

		int _result = 0;
		// Failure is 0 or unparseable text. In that case the pending purchase is cleared and a
		// single error dialog is shown; other integers are ignored.
		if (int.TryParse(info, out _result) == false || _result == 0)
		{
			StoreItemFrame.ClearPurchasePending();
			if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null) 
			{
				GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";
				GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent<MonoGeneralSingleButtonDialog>().Init(10188, 10189, null);
			}
		}
	}
	
	public override void Share ()
	{
		// Between Logins the toolbar is shown at most once. Unlike the base call, this version
		// passes the current server, user id and level as strings.
		if (!isToolBarShown)
		{
			SuperDebug.Log(SuperDebug.DEFAULT, "Taiwan ShowToolBar");
			((TheTaiwanAccountDelegate)this._accountDelegate).showToolBar(ServerGeneralLogic.GetCurServer(), string.Empty + PlayerGeneralLogicV2.GetUserId(), string.Empty + PlayerGeneralLogicV2.GetExpLevel());
			isToolBarShown = true;
		}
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
		// Uses the implicit bool of the Unity object, so a dialog is created only when none tagged
		// QuitConfirmDialog exists.
		if (!GameObject.FindWithTag("QuitConfirmDialog"))
			GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/QuitConfirmDialog")).name = "QuitConfirmDialog";
	}
	
	public override void ShowAgreement ()
	{
		GeneralLogicManagerV2.QuitApplication();
	}
	
	public override void RefreshBank ()
	{
		// Non-members return before any store data is read or any SDK call is made.
		if (!BankGeneralLogicV2.IsMembership())
			return ;

	    SuperDebug.Log(SuperDebug.DEFAULT, "Taiwan ShowStorePage");

		bool canBuy = false;
		int remainDay = 0;
		bool active = false;
		// Doubled braces are format escapes for literal JSON braces; {0}, {1} and {2} receive the
		// show flag, remaining days and buy flag.
		string exPropertyFmt = "[{{\"showFlag\":\"{0}\",\"proId\":\"bhxymonthlycard\",\"surplusDay\":\"{1}\",\"isAbleBuy\":\"{2}\"}}]";

		List< StoreItem > remoteItems = BankGeneralLogicV2.GetMembershipRemoteStoreItems();
        foreach( StoreItem item in remoteItems )
        {
            // If several items share this product id, the last one in the list sets the values.
            if( item.GetProductId() == "bhxymonthlycard" )
            {
                canBuy = true;
                remainDay = item.GetLeftDays();
                active = item.CanRenew();
            }
        }

		// For example, with canBuy true, 12 days left and CanRenew false, the result is
		// [{"showFlag":"1","proId":"bhxymonthlycard","surplusDay":"12","isAbleBuy":"0"}].
		string extJson = string.Format(exPropertyFmt, canBuy?"1":"0", remainDay, (active?"1":"0") );


		SuperDebug.Log(SuperDebug.DEFAULT, "Monthly card Json: " + extJson);

 		// The card JSON goes in the productId slot with an empty name and a price of 0, and the
 		// user JSON goes in the user slot.
 		_accountDelegate.pay( extJson, string.Empty, 0, 
 		                     System.Guid.NewGuid().ToString("N"), 
 		                     BuildUserJson(), 
 		                     ServerGeneralLogic.GetIP() + "/efun",
 		                     "AccountCallbackHandler", 
 		                     "PayFinishedCallBack",
 		                     null );
	}

	public virtual string BuildUserJson()
	{
		// For uid 123, level 5, name Ann and server s1, the result is
		// {"UID":"123","ULEVEL":"5","NAME":"Ann","SERVERCODE":"s1"}; the values are inserted
		// without escaping.
		string jsonStr = string.Format("\"UID\":\"{0}\",\"ULEVEL\":\"{1}\",\"NAME\":\"{2}\",\"SERVERCODE\":\"{3}\"",
										PlayerGeneralLogicV2.GetUserId(), PlayerGeneralLogicV2.GetExpLevel(), PlayerGeneralLogicV2.GetDisplayName(), ServerGeneralLogic.GetCurServer() );

		return "{"+ jsonStr +"}";
	}

	public override bool IsSupported()
	{
		return false;
	}
}
