// Stand-in for the AppsFlyer SDK's Unity bridge (install attribution). No SDK here: each call
// is logged.
using UnityEngine;

public static class AppsFlyer
{
    private static string s_devKey;
    private static string s_currencyCode;

    public static void setAppsFlyerKey(string key)
    {
        s_devKey = key;
        Debug.Log("AppsFlyer: key set");
    }

    public static void setCurrencyCode(string currencyCode)
    {
        s_currencyCode = currencyCode;
        Debug.Log("AppsFlyer: currency " + currencyCode);
    }

    public static void trackAppLaunch()
    {
        Debug.Log("AppsFlyer: app launch" + (s_devKey == null ? " (no key set)" : ""));
    }
}
