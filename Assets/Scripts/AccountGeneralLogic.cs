/*
 * Keeps the player's account details (user name, phone number, token timestamp and the time the
 * bind prompt was last shown) in the GameDataStore, saving right after each write. It also decides
 * when to prompt an unbound player to bind an account, and builds that dialog and the account page
 * from asset-bundle prefabs. The token timestamp is cached in a static field. InitTokenTimeStamp
 * must run before GetTokenTimeStamp or IsTokenReady return stored values.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class AccountGeneralLogic {

	/// <summary>
	/// The four store keys removed together by ClearAccountData.
	/// </summary>
	[NonSerialized]
	static string[] dataKeys = new string[]{"UserName", "Last_Notify_Bind_Time", "PhoneNum", "TokenTimeStamp"};
	
	[NonSerialized]
	public static int BindNotifyCount;
	
	[NonSerialized]
	public static int UserNameIndex = 1;
	
	[NonSerialized]
	public static int LastNotifyBindTimeIndex = 2;
	
	[NonSerialized]
	public static int PhoneNumIndex = 3;
	
	[NonSerialized]
	public static int TokenTimeStampIndex = 4;
	
	/// <summary>
	/// Minimum gap between bind prompts: 7200 seconds, which is two hours.
	/// </summary>
	[NonSerialized]
	static int notifyIntervalSeconds = 7200;
	
	[NonSerialized]
	static int tokenTimeStamp;
	
	[NonSerialized]
	static bool tokenReady;
	
	/// <summary>
	/// This and the next three text ids are picked once, when the class is first initialized, by
	/// comparing GlobalVars.DefaultRetryCount with GlobalVars.StateIndex3. A later change to either
	/// value does not switch them.
	/// </summary>
	[NonSerialized]
	static int dialogTitleTextId = GlobalVars.DefaultRetryCount != GlobalVars.StateIndex3 ? 10199 : 10419;
	
	[NonSerialized]
	static int dialogContentTextId = GlobalVars.DefaultRetryCount != GlobalVars.StateIndex3 ? 10200 : 10420;
	
	[NonSerialized]
	static int dialogLeftButtonTextId = GlobalVars.DefaultRetryCount != GlobalVars.StateIndex3 ? 10212 : 10421;
	
	[NonSerialized]
	static int dialogRightButtonTextId = GlobalVars.DefaultRetryCount != GlobalVars.StateIndex3 ? 10213 : 10434;

	/// <summary>
	/// Writes 0 first when the key is missing, so the cached value is always a stored number. It
	/// also marks the token ready.
	/// </summary>
	public static void InitTokenTimeStamp()
	{
		if (!GameDataStore.GetInstance().HasKey("TokenTimeStamp")) GameDataStore.GetInstance().SetInt("TokenTimeStamp", 0);
		tokenTimeStamp = GameDataStore.GetInstance().GetInt("TokenTimeStamp");
		tokenReady = true;
	}

	public static void SaveData(){GameDataStore.GetInstance().Save();}

	/// <summary>
	/// Only the stored keys are deleted. The cached token timestamp and the ready flag keep their
	/// current values.
	/// </summary>
	public static void ClearAccountData() 
	{
		for (int i = 0; i < dataKeys.Length; i++) GameDataStore.GetInstance().DeleteKey(dataKeys[i]);
		SaveData();
	}

	public static bool HasUserName(){return GameDataStore.GetInstance().HasKey("UserName");}

	public static string GetUserName(){return GameDataStore.GetInstance().GetString("UserName");}

	public static void SetUserName(string userName)
	{
		GameDataStore.GetInstance().SetString("UserName", userName);
		SaveData();
	}

	/// <summary>
	/// Stored as DateTime.Now.ToString() and read back with DateTime.Parse. Both use the current
	/// culture.
	/// </summary>
	static void RecordNotifyBindTime()
	{
		GameDataStore.GetInstance().SetString("Last_Notify_Bind_Time", DateTime.Now.ToString());
		SaveData();
	}

	/// <summary>
	/// Returns true only for a logged-in player who has finished the tutorial and has no stored
	/// user name. That player must also never have been prompted, or must have been prompted more
	/// than notifyIntervalSeconds ago.
	/// </summary>
	public static bool ShouldShowBindNotify()
	{
		if (!TutorialGeneralLogic.IsTutorialFinished() || !ServerGeneralLogic.IsLoggedIn() || HasUserName()) return false;
       	bool shouldNotify;
		if (GameDataStore.GetInstance().HasKey("Last_Notify_Bind_Time"))
		{
			DateTime now = DateTime.Now;
			DateTime lastNotify = DateTime.Parse(GameDataStore.GetInstance().GetString("Last_Notify_Bind_Time"));
			// For example, a prompt 1 h 59 min ago gives 7140 s, which is not above 7200, so this
			// returns false. One at 2 h 1 min gives 7260 and returns true.
			shouldNotify = (now - lastNotify).TotalSeconds > notifyIntervalSeconds;
		}
		else
		{
			shouldNotify = true;
		}
		return shouldNotify;
	}

	public static bool HasPhoneNum(){return GameDataStore.GetInstance().HasKey("PhoneNum");}

	public static string GetPhoneNum(){return GameDataStore.GetInstance().GetString("PhoneNum");}

	public static void SetPhoneNum(string phoneNum){GameDataStore.GetInstance().SetString("PhoneNum", phoneNum);SaveData();}

	public static int GetTokenTimeStamp(){return tokenTimeStamp;}

	/// <summary>
	/// Updates the cache and the store together, so the next GetTokenTimeStamp needs no store read.
	/// </summary>
	public static void SetTokenTimeStamp(int timeStamp)
	{
		tokenTimeStamp = timeStamp;
		GameDataStore.GetInstance().SetInt("TokenTimeStamp", tokenTimeStamp);
		SaveData();
	}

	public static void SetTokenReady(bool ready){tokenReady = ready;}

	public static bool IsTokenReady(){return tokenReady;}

	public static void ShowBindDialog(ICallable onConfirm, ICallable onCancel)
	{
		// The prompt time is recorded before the dialog is built, so ShouldShowBindNotify returns
		// false for the next two hours even if the dialog later fails to appear.
		RecordNotifyBindTime();
    
		UnityEngine.Object dialog = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog"));
		dialog.name = "NotifyBindDialog";
		// The script is looked up by the "GeneralDoubleButtonDialog" tag, not taken from the new
		// instance. If more than one object has that tag, any one of them may be returned.
		var dialogScript = (GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog)) as MonoGeneralDoubleButtonDialog);
		dialogScript.Init(dialogTitleTextId, dialogContentTextId, 0, 0, dialogLeftButtonTextId, dialogRightButtonTextId, onConfirm, onCancel);
	}

	/// <summary>
	/// Switches the main menu to tab 4 and removes the other top-button manager whenever they
	/// exist. It builds the account page only if none is open yet.
	/// </summary>
	public static void OpenAccountPage()
	{
		if (GameObject.FindWithTag("MainMenuTab")) (GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).ChangeActiveTab(4);
		if(GameObject.Find("OtherTopBtnManager") != null)
		{
			(GameObject.Find("OtherTopBtnManager").GetComponent(typeof(MonoOtherTopButtonManager)) as MonoOtherTopButtonManager).Destroy();
		}
		
		// The early return comes after the tab switch and the button cleanup, so both still happen
		// when the page already exists.
		if (GameObject.Find("AccountPageManager") != null) return;
		UnityEngine.Object page = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Account/AccountPageManager"));
		// Unity names a copy "...(Clone)". The rename lets GameObject.Find on the next line locate
		// it.
		page.name = "AccountPageManager";
		var pageManager = (GameObject.Find("AccountPageManager").GetComponent(typeof(MonoAccountPageManager)) as MonoAccountPageManager);
		pageManager.BindAccountCallBack();
	}
}
