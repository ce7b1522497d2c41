/*
 * Sends log and error messages to Unity's console according to a category number. HIDE drops the
 * message, ALWAYS prints it, and any other category prints only when its flag in the switch table
 * is on; Log and LogError use the same rule.
 */
using UnityEngine;

public class SuperDebug
{
    public const int HIDE = -2;

    public const int ALWAYS = -1;

    public const int DEFAULT = 0;

    public const int NETWORK = 1;

    public const int WEBVIEW = 2;

    public const int ASSETBUNDLE = 3;

    public const int ADWALL = 4;

    public const int SHARE = 5;

    public const int NGUI = 6;

    public const int IAP = 7;

    public const int APNS = 8;

    public const int ENTITY = 9;

    public const int LEVELDESIGN = 10;

    public const int ACHIEVEMENT = 11;

    public const int TUTORIAL = 12;

    public const int AUTOTEST = 13;

    public const int TALKINGDATACPA = 14;

    public const int COMMUNITY = 15;

    public const int ACCOUNT = 16;

    public const int EQUIPMENT = 17;

    public const int VIP = 18;

    public const int AI = 19;

    public const int INSIDEWORLD = 20;

    /// <summary>
    /// Holds one flag per category, 0 through 20 (INSIDEWORLD); bool elements start false, so every
    /// category stays silent until its flag is set true.
    /// </summary>
    static bool[] DEBUG_SWITCH = new bool[21];

    public static void Log (int type, string log)
    {
        switch (type) {
        case HIDE:
            break;
        case ALWAYS:
            UnityEngine.Debug.Log (log);
            break;
        default:
            // Any type other than -1, -2 or 0 to 20, such as 21, throws IndexOutOfRangeException
            // at this lookup.
            if (DEBUG_SWITCH [type]) {
                UnityEngine.Debug.Log (log);
            }
            break;
        }
    }

    public static void LogError (int type, string log)
    {
        switch (type) {
        case HIDE:
            break;
        case ALWAYS:
            UnityEngine.Debug.LogError (log);
            break;
        default:
            if (DEBUG_SWITCH [type]) {
                UnityEngine.Debug.LogError (log);
            }
            break;
        }
    }
}
