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

    /// <summary>
    /// Values of the full-stamina alert setting.
    /// </summary>
    [System.NonSerialized]
    public static int StaminaNotifyOn = 1;

    [System.NonSerialized]
    public static int StaminaNotifyOff = 0;

    /// <summary>
    /// Alerts left from the last run are dropped when the game starts.
    /// </summary>
    public static void Init()
    {
        ClearLocalNotifications();
        ClearRemoteNotifications();
    }

    public static bool IsStaminaFullNotifyEnabled() => GameDataStore.GetInstance().IsNotifyFullStamina;

    public static void SetStaminaFullNotify(int value)
    {
        GameDataStore.GetInstance().IsNotifyFullStamina = value == StaminaNotifyOn;
    }

    /// <summary>
    /// On quitting, the alerts are scheduled: the full-stamina one only when the player wants it.
    /// </summary>
    public static void SentNotifications()
    {
        if (IsStaminaFullNotifyEnabled())
            RegisterNotifications(StaminaNotifyId);
        else
            RegisterNotifications();
    }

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
