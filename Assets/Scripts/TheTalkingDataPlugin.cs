/*
 * Wraps the analytics plugin's session start and stop calls, and reports warnings, exceptions and
 * events by joining a message, the user id and extra text with Separator. TrackEvent then splits
 * that string back into an event label plus named parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TheTalkingDataPlugin {
	[NonSerialized] public static string Separator = "|";
	public static void StartSession(){
	    TalkingDataPlugin.SetExceptionReportEnabled(true);
	    TalkingDataPlugin.SessionStarted();
	}
	
	public static void EndSession(){
	    TalkingDataPlugin.SessionStoped();
	}
	
	public static void ReportWarning(string a){
	    TrackEvent("Warning", "" + a + Separator + "UserID:" + PlayerGeneralLogicV2.GetUserId() + Separator + "StackTrace:" + Environment.StackTrace);
	}
	
	public static void ReportException(string a, string b){
	    TrackEvent("Exception", "" + a + Separator + "UserID:" + PlayerGeneralLogicV2.GetUserId() + Separator + "StackTrace:" + b);
	}
	
	public static void ReportEvent(string a, string b){
	    TrackEvent("Event", "" + a + Separator + "UserID:" + PlayerGeneralLogicV2.GetUserId() + Separator + "Info" + b);
	}
	
	private static void TrackEvent(string a, string b){
	    Dictionary<string,System.Object> pairsName2Value = new Dictionary<string, object>();
	    // Splits only on Separator's first character; segment zero becomes the event label and the
	    // later segments become parameters.
	    string[] paramsArray = b.Split(Separator[0]);
	    for (int index = 1; index < paramsArray.Length; index++){
	        var contentArray = paramsArray[index].Split(':');
	        string paraName = null;
	        string paraValue = null;
	        if (contentArray.Length >= 2){
	            paraName = contentArray[0];
	            // Keeps every colon after the first, so "StackTrace:at A:1" gives the name
	            // StackTrace and the value "at A:1".
	            paraValue = paramsArray[index].Substring(contentArray[0].Length + 1);
	        }
	        else{
	            paraName = "param" + index;
	            paraValue = paramsArray[index];
	        }
	        // Add throws if two segments produce the same name.
	        pairsName2Value.Add(paraName, paraValue);
	    }
	    TalkingDataPlugin.TrackEventWithParameters(a, paramsArray[0], pairsName2Value);
	}
}
