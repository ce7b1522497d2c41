using System;
using UnityEngine;

/// <summary>
/// Wraps the MAT install-tracking SDK: started once with the advertiser's keys, then each session
/// is measured.
/// </summary>
[Serializable]
public class TheMATPlugin {
	[NonSerialized] private static AndroidJavaObject _tracker;

	public static void Start(string advertiserId, string conversionKey, string siteId, string packageName){
	    AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	    _tracker = new AndroidJavaObject("com.mobileapptracker.MobileAppTracker", activity, advertiserId, conversionKey);
	    _tracker.Call("setSiteId", siteId);
	    _tracker.Call("setPackageName", packageName);
	}

	public static void MeasureSession(){
	    _tracker.Call("measureSession");
	}
}
