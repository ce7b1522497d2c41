/*
 * Links one SDK channel's login and payment to the game through a delegate that returns results by
 * name to the AccountCallbackHandler object. Login calls init; the init result reaches SetUserId,
 * which launches the SDK login through Logout. The login result reaches SetServerUrl, which
 * records the session and sets the account ready, or retries the login. ReportLevelUp triggers a
 * payment, and its result arrives in IAPFinishedCallBack.
 */
using System;
using UnityEngine;
using System.Collections;
using CompilerGenerated;

#pragma warning disable 109
[Serializable]
public class TheYYHAccountManager : TheBaseAccountManager {

  public TheYYHAccountManager() {
    _accountDelegate = new TheYYHAccountDelegate();
  }

  /// <summary>
  /// The price is multiplied by 1 and so is sent as is; for example, msrp 3 stays 3.
  /// </summary>
  [NonSerialized]
  private static float payRate = 1; //pay rate

  public override void Login() {
    _accountDelegate.init(GlobalVars.IsSignatureLogEnabled, "AccountCallbackHandler", "InitFinishedCallBack", null);
  }

  public override void SetUserId(string statusFinished) {
    Logout();
  }

  public override void Logout() {
    IEnumerator coroutine = _accountDelegate.login("AccountCallbackHandler", "LoginTestFinishedCallBack", string.Empty, string.Empty, null);
  }

  public override void Authenticate(string text, string imagePath) {
  }

  protected override void ResetSession() {
  }

  public override void SetServerUrl(string param) {
    int result = 0;
    // Only a parsed 1 is treated as success; other values, null, empty or non-numeric input start
    // login again through Logout, endlessly if needed.
    if (int.TryParse(param, out result) && 1 == result) {
      _accountName = string.Empty;
      // A freshly generated GUID formatted as 32 hex digits without hyphens, paired with the SDK
      // uid.
      _accountArg1 = System.Guid.NewGuid().ToString("N");
      _accountArg2 = _accountDelegate.getUid();
      // Once connected, the handler's Update invokes ReportRegisterWriteFailed.
      TheBaseAccountManager.GetInstance().GetCallbackHandler().SetAccountReady(true, new ButtonCallback(ReportRegisterWriteFailed));
    } else {
      Logout();
    }
  }

  public override void ShowPaymentView() {
  }

  public override void SubmitPayment(string name, string password, string confirm, string email) {
  }

  protected override void OnPaymentDone() {
  }

  public override void SetRoleName(string roleName) {
  }

  public override void ShowCommunity() {
  }

  public override void SendInvite(string name, string password) {
  }

  protected override void OnInviteDone() {
  }

  public override void SetPlayerLevel(string token) {
  }

  public override void ReportLevelUp(string productId, string payload, float msrp) {
    // The payment call is made only when GlobalVars.DefaultPortNumber equals ModeIndex21;
    // otherwise the request is dropped.
    if (GlobalVars.DefaultPortNumber == GlobalVars.ModeIndex21) {
      _accountDelegate.pay(productId, payload, msrp * payRate, System.Guid.NewGuid().ToString("N"), PlayerGeneralLogicV2.GetUserId() + string.Empty, ServerGeneralLogic.ktu() + "/yyh", "AccountCallbackHandler", "PayFinishedCallBack", null);
    }
  }

  public override void IAPFinishedCallBack(string param) {
    int result = 0;
    // Non-zero numeric results return without any dialog; a result that is not a number is handled
    // as success.
    if (int.TryParse(param, out result)) {
      if (0 != result) {
        return;
      }
    }
    StoreItemFrame.ClearPurchasePending();
    GameObject pDialogObject = GameObject.FindWithTag("GeneralSingleButtonDialog");
    // The pending flag is cleared first, so it resets even when an existing tagged dialog blocks
    // the success dialog.
    if (null == pDialogObject) {
			pDialogObject = (GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"));
			pDialogObject.name = "GeneralSingleButtonDialog";
			MonoGeneralSingleButtonDialog script = (MonoGeneralSingleButtonDialog) pDialogObject.GetComponent(typeof(MonoGeneralSingleButtonDialog));
			if (script) {
				script.Init(10188, 10189, null);
			}
    }
  }

  public override void Share() {
    _accountDelegate.showToolBar();
  }

  public override void OpenForum() {
    _accountDelegate.hideToolBar();
  }

  public override void showPausePage() {
    _accountDelegate.showPausePage();
  }

  public override void ShowBindView() {
  }

  /// <summary>
  /// Goes through ShowAgreement, which calls the delegate's exit.
  /// </summary>
  public override void ShowRecharge() {
    ShowAgreement();
  }

  public override void ShowAgreement() {
    _accountDelegate.exit();
  }
}
#pragma warning restore 109
