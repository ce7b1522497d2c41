[System.Serializable]
public class NotificationGeneralLogic
{
    [System.NonSerialized]
    private static int RefreshNotifyId = 10329;

    [System.NonSerialized]
    private static int RefreshNotifyInterval = 6;

    [System.NonSerialized]
    private static int StaminaNotifyInterval = 20;

    [System.NonSerialized]
    private static int StaminaNotifyId = 10774;

    [System.NonSerialized]
    private static int RefreshNotifyPosition = 3;

    [System.NonSerialized]
    private static string FullStaminaNotifyKey = "IS_ST_FULL_NOTIFY";

    [System.NonSerialized]
    public static int NotifyTypeFirst = 1;

    [System.NonSerialized]
    public static int NotifyTypeSecond = 2;

    public static void RegisterNotifications()
    {
    }

    public static void CancelNotifications()
    {
    }

    public static void ClearLocalNotifications()
    {
        // Empty method
    }

    public static void ClearRemoteNotifications()
    {
        // Empty method
    }

    /// <summary>
    /// Always reports notifications as off, whatever the player setting.
    /// </summary>
    public static bool IsNotificationEnabled() => false;

    public static void RegisterNotifications(int idchange)
    {
    }

    public static void DisableFullStaminaNotify()
    {
        // This is the only hook with an effect. It clears the stored full-stamina alert flag.
        GameDataStore.GetInstance().IsNotifyFullStamina = false;
    }
}
