/*
 * Stores the latest logged exception through Unity's log callback. On a later frame it shows a
 * single-button dialog whose Confirm quits the app, and it reports the crash both to an analytics
 * plugin and to a recorder over HTTP. HandleLogEntry only saves the text; Update does the UI and
 * network work in the normal frame loop. A random eight-character key links the error code shown
 * to the player with the posted report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MonoExceptionCatcher : MonoBehaviour
{
	/// <summary>
	/// A non-null _logEntry marks a pending alert; neither field is reset here, so the dialog tag
	/// check in Update is what stops repeats.
	/// </summary>
	string _logEntry;
	string _stackTrace;

	// The crash recorder's host and port; the host program may point it elsewhere.
	[NonSerialized]
	public static string RecorderAddress = "203.0.113.10:9001";

	public virtual void OnEnable ()
	{
		// Registering here and clearing in OnDisable ties the callback to whether this component
		// is enabled.
		Application.RegisterLogCallback (HandleLogEntry);
		SuperDebug.Log (SuperDebug.DEFAULT, "Log Handler Regsited");
	}

	public virtual void OnDisable ()
	{
		Application.RegisterLogCallback (null);
		SuperDebug.Log (SuperDebug.DEFAULT, "Log Handler UnRegsited");
	}

	public virtual void Awake ()
	{
		DontDestroyOnLoad (this);
	}

	public virtual void Update ()
	{
		if (_logEntry != null) {
			// Skips while a dialog with this tag exists, so at most one alert is created by this
			// check at a time.
			if (GameObject.FindWithTag ("ExceptionAlertDialog") == null) {
				// The "N" format gives 32 hex digits with no hyphens, so the first 8 are kept as
				// the key.
				string errKey = Guid.NewGuid ().ToString ("N");
				if (errKey.Length > 8) {
					errKey = errKey.Substring (0, 8);
				}
				// Other single-button dialogs are destroyed so the error alert is not stacked with
				// them.
				GameObject[] oldLocalPanels = GameObject.FindGameObjectsWithTag ("GeneralSingleButtonDialog");
				foreach (var item in oldLocalPanels) {
					Destroy (item);
				}
				string titleString = string.Empty;
				string errorMessageString = string.Empty;
				// With signature logging on, the raw message and stack trace are shown instead of
				// a coded message.
				if (GlobalVars.IsSignatureLogEnabled) {
					titleString = _logEntry;
					errorMessageString = _stackTrace;
				}
				else {
					titleString = "Runtime Error";
					errorMessageString = GetErrorMessageString (_logEntry, errKey);
				}
				GameObject loginAlertPanel = (GameObject)Instantiate (AssetBundleDataV2.LoadAsset ("MenusV2/General/GeneralSingleButtonDialog") as GameObject);
				loginAlertPanel.GetComponent<MonoGeneralSingleButtonDialog> ().Init (titleString, errorMessageString, string.Empty, "Confirm", new CompilerGenerated.ButtonCallback (GeneralLogicManagerV2.QuitApplication));
				loginAlertPanel.transform.localScale = Vector3.one;
				loginAlertPanel.transform.position = new Vector3 (loginAlertPanel.transform.position.x,
					loginAlertPanel.transform.position.y,
					-2.5f);
				loginAlertPanel.name = "ExceptionAlertDialog";
				// This tag is what the check above looks for, so setting it blocks a second dialog
				// on the next frame.
				loginAlertPanel.tag = "ExceptionAlertDialog";

				TheTalkingDataPlugin.ReportException (_logEntry, _stackTrace);
				Coroutine up = StartCoroutine (PostingCrash (_logEntry, _stackTrace, errKey));
			}
		}
	}

	public virtual void HandleLogEntry (string logEntry, string stackTrace, LogType logType)
	{
		// Only Exception entries are kept; a newer exception overwrites an older one not yet
		// shown.
		switch (logType) {
		case LogType.Exception:
			_logEntry = logEntry;
			_stackTrace = stackTrace; 
			break;
		}
	}

	private string GetErrorMessageString (string _logEntry, string errKey)
	{
		string errCode = string.Empty;
		// The first match wins, so the specific null-reference text must come before the general
		// one: "NullReferenceException: Object reference not set..." gets 0713, not 1012. Anything
		// unmatched gets 0611.
		if (_logEntry.Contains ("Exception: You are Cheating!!!!")) {
			errCode = "1113";
		} else if (_logEntry.Contains ("NullReferenceException: Object reference not")) {
			errCode = "0713";
		} else if (_logEntry.Contains ("NullReferenceException")) {
			errCode = "1012";
		} else if (_logEntry.Contains ("Exception: Unkonwn Type Or Invalid Type!")) {
			errCode = "1201";
		} else if (_logEntry.Contains ("KeyNotFoundException")) {
			errCode = "1020";
		} else if (_logEntry.Contains ("OutOfMemoryError")) {
			errCode = "1004";
		} else if (_logEntry.Contains ("ArgumentOutOfRangeException")) {
			errCode = "0723";
		} else if (_logEntry.Contains ("IOException: Disk full")) {
			errCode = "0501";
		} else if (_logEntry.Contains ("This Function is Abstract")) {
			errCode = "1031";
		} else if (_logEntry.Contains ("IndexOutOfRangeException")) {
			errCode = "1005";
		} else if (_logEntry.Contains ("AssetBundleFileNotFound")) {
			errCode = "0925";
		} else if (_logEntry.Contains ("AssetBundleLoadFailed")) {
			errCode = "0425";
		} else {
			errCode = "0611";
		}

		// For code 1005 and key "a1b2c3d4", the #1 is replaced to give "Error Code:1005(a1b2c3d4)"
		// followed by the quit prompt.
		string _message = RuntimeServices.op_Addition (RuntimeServices.op_Addition ("Error Code:#1(", errKey), ")\nPress Confirm to quit game.T T");
		Regex regex = new Regex ("#1");
		if (regex.IsMatch (_message)) {
			_message = regex.Replace (_message, errCode);
		}
		return _message;
	}

	IEnumerator PostingCrash (string stString, string edString, string errKey)
	{
		// Only the st value, which is the message and stack trace joined by a space, is
		// URL-escaped; the user id, bundle name and key are inserted as they are.
		string url = RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition ("http://" + RecorderAddress + "/recorder?", "uid="), PlayerGeneralLogicV2.GetUserId ()), "&bid="), GlobalVars.BundleName), "&eid="), errKey), "&st="), WWW.EscapeURL (RuntimeServices.op_Addition (RuntimeServices.op_Addition (stString, " "), edString)));
		WWW i = new WWW (url);
		// Yielding the WWW waits for the request to finish, and the response is never read.
		yield return i;
	}
}
