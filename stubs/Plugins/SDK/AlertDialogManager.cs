// Stand-in for the native alert dialog plugin. No device here: the dialog is logged and no
// button reply arrives (a reply would come by name to the "AlertDialogPlugin" object's
// CallBackNotification).
using UnityEngine;

public static class AlertDialogManager
{
    public static void ShowNotificationAlertDialog(string title, string message, string button1, string button2)
    {
        Debug.Log("AlertDialog: " + title + " | " + message + " | [" + button1 + "] [" + button2 + "]");
    }

    public static void ShowVerticalNotificationAlertDialog(string title, string message, string button1, string button2, string button3)
    {
        Debug.Log("AlertDialog: " + title + " | " + message + " | [" + button1 + "] [" + button2 + "] [" + button3 + "]");
    }
}
