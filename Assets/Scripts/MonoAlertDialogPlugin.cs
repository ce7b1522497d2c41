/*
 * Receives button presses from native alert dialogs on a persistent scene object and acts on them
 * according to the dialog kind recorded by SetAlertType. CallBackNotification parses the button id
 * and dispatches on that kind. Some answers show a follow-up dialog, setting the next kind first
 * and returning so the object stays alive; every other path ends by destroying the object. The
 * overwrite dialogs form a loop in which declining one step re-shows an earlier dialog. Accepting
 * adopts the account key held in GetDataReadPacket.SpareStringA, saves, and reloads the entry
 * scene.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MonoAlertDialogPlugin : MonoBehaviour
{
    /// <summary>
    /// These are the dialog kinds. Callers pass one to SetAlertType before showing the matching
    /// dialog, so that the answer is routed to the right branch.
    /// </summary>
    [NonSerialized]
    public static int OVERWRITE_DATA_TYPE = 1;

    [NonSerialized]
    public static int NOT_OVERWRITE_DATA_TYPE = 2;

    [NonSerialized]
    public static int OVERWRITE_DATA_2_TYPE = 3;

    [NonSerialized]
    public static int OVERWRITE_DATA_HISTORY_TYPE = 4;

    [NonSerialized]
    public static int OVERWRITE_DATA_CURRENT_TYPE = 5;

    [NonSerialized]
    public static int TAKE_OLD_USER_REWARD_TYPE = 6;

    [NonSerialized]
    public static int GAME_VERSION_LOW_TYPE = 7;

    [NonSerialized]
    public static int DELETE_FRIEND_TYPE = 8;

    [NonSerialized]
    public static int GAME_PREFS_HIGH_TYPE = 9;

    /// <summary>
    /// This is left at the default of 0. A callback while this kind is set destroys the object and
    /// does nothing else.
    /// </summary>
    [NonSerialized]
    public static int NO_RESPONSE_TYPE;

    private int _alertDialogType;

    public virtual void Awake()
    {
        // Fixes the object's name and keeps the object across scene loads; Awake also clears any
        // pending kind.
        name = "AlertDialogPlugin";
        _alertDialogType = NO_RESPONSE_TYPE;
        DontDestroyOnLoad(this);
    }

    public virtual void SetAlertType(int alertType)
    {
        _alertDialogType = alertType;
    }

    public virtual void CallBackNotification(string buttonIDStr)
    {
        int buttonId = UnityBuiltins.parseInt(buttonIDStr);
        Regex regex = null;
        int alertType = _alertDialogType;
        // Kinds with no branch below, such as TAKE_OLD_USER_REWARD_TYPE and DELETE_FRIEND_TYPE,
        // fall through to the destroy at the end.
        if (alertType != NO_RESPONSE_TYPE)
        {
            if (alertType == OVERWRITE_DATA_TYPE)
            {
                if (buttonId == 1)
                {
                    // The key must be taken before the spare strings are cleared, and saved before
                    // the scene load so that the new key is stored.
                    GeneralLogicManagerV2.SetAccountKey(GetDataReadPacket.SpareStringA);
                    GetDataReadPacket.SpareStringA = string.Empty;
                    GetDataReadPacket.SpareStringB = string.Empty;
                    GeneralLogicManagerV2.SaveGameData();
                    Application.LoadLevel(SceneGeneralLogicDataV2.EntrySceneName);
                }
                else
                {
                    string text = LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code645);
                    // The "#2" placeholder is filled with GetDataReadPacket.SpareStringB; the
                    // IsMatch test only skips Replace when the placeholder is absent.
                    regex = new Regex("#2");
                    if (regex.IsMatch(text))
                    {
                        text = regex.Replace(text, GetDataReadPacket.SpareStringB);
                    }

                    // Any button other than 1 switches to the not-overwrite kind. That dialog's
                    // own non-1 answer comes back to the overwrite dialog, so the two alternate
                    // until button 1 is pressed.
                    SetAlertType(NOT_OVERWRITE_DATA_TYPE);
                    AlertDialogManager.ShowNotificationAlertDialog(
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code649), text,
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code647),
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code646));
                    return;
                }
            }
            else if (alertType == NOT_OVERWRITE_DATA_TYPE)
            {
                // Button 1 here falls through and only destroys the object, leaving the account
                // key unchanged.
                if (buttonId != 1)
                {
                    string notOverwriteText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code642);
                    regex = new Regex("#2");
                    if (regex.IsMatch(notOverwriteText))
                    {
                        notOverwriteText = regex.Replace(notOverwriteText, GetDataReadPacket.SpareStringB);
                    }

                    SetAlertType(OVERWRITE_DATA_TYPE);
                    AlertDialogManager.ShowNotificationAlertDialog(
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code648), notOverwriteText,
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code644),
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code643));
                    return;
                }
            }
            else if (alertType == OVERWRITE_DATA_2_TYPE)
            {
                // Button 1 leads to the history confirmation and button 2 to the current
                // confirmation; any other id re-shows the choice dialog.
                if (buttonId == 1)
                {
                    string historyText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code654);
                    regex = new Regex("#1");
                    if (regex.IsMatch(historyText))
                    {
                        // Concatenating with string.Empty turns the level into text for the "#1"
                        // placeholder; for example, level 12 becomes "12".
                        historyText = regex.Replace(historyText,
                            string.Empty + PlayerGeneralLogicV2.GetExpLevel());
                    }

                    SetAlertType(OVERWRITE_DATA_HISTORY_TYPE);
                    AlertDialogManager.ShowNotificationAlertDialog(
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code649), historyText,
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code656),
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code655));
                    return;
                }

                if (buttonId == 2)
                {
                    string currentText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code653);
                    SetAlertType(OVERWRITE_DATA_CURRENT_TYPE);
                    AlertDialogManager.ShowNotificationAlertDialog(
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code649), currentText,
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code656),
                        LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code655));
                    return;
                }

                ShowOverwriteChoiceDialog();
                return;
            }
            else if (alertType == OVERWRITE_DATA_HISTORY_TYPE)
            {
                // Confirming the history choice takes the same path as accepting the first
                // overwrite dialog.
                if (buttonId == 1)
                {
                    GeneralLogicManagerV2.SetAccountKey(GetDataReadPacket.SpareStringA);
                    GetDataReadPacket.SpareStringA = string.Empty;
                    GetDataReadPacket.SpareStringB = string.Empty;
                    GeneralLogicManagerV2.SaveGameData();
                    Application.LoadLevel(SceneGeneralLogicDataV2.EntrySceneName);
                }
                else
                {
                    ShowOverwriteChoiceDialog();
                    return;
                }
            }
            else if (alertType == OVERWRITE_DATA_CURRENT_TYPE)
            {
                // Button 1 just closes without touching the account key; any other id returns to
                // the choice dialog.
                if (buttonId != 1)
                {
                    ShowOverwriteChoiceDialog();
                    return;
                }
            }
            else if (alertType == GAME_VERSION_LOW_TYPE)
            {
                // The version kind acts on button 1 but the prefs kind acts on button 0. Both open
                // the same external URL and then destroy the object.
                if (buttonId == 1)
                {
                    Application.OpenURL(
                        "https://itunes.apple.com/app/beng-huai-xue-yuan/id575094650");
                }
            }
            else if (alertType == GAME_PREFS_HIGH_TYPE)
            {
                if (buttonId == 0)
                {
                    Application.OpenURL(
                        "https://itunes.apple.com/app/beng-huai-xue-yuan/id575094650");
                }
            }
        }

        // DontDestroyOnLoad keeps the object across the scene load, so it is removed here
        // explicitly.
        Destroy(gameObject);
    }

    /// <summary>
    /// Sets the kind before showing the vertical dialog so that its answer reaches the
    /// OVERWRITE_DATA_2_TYPE branch. It fills "#1" with the player's level and "#2" with
    /// SpareStringB.
    /// </summary>
    private void ShowOverwriteChoiceDialog()
    {
        SetAlertType(OVERWRITE_DATA_2_TYPE);
        string text = LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code652);
        Regex regex = new Regex("#1");
        if (regex.IsMatch(text))
        {
            text = regex.Replace(text, string.Empty + PlayerGeneralLogicV2.GetExpLevel());
        }

        string serverText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code651);
        regex = new Regex("#2");
        if (regex.IsMatch(serverText))
        {
            serverText = regex.Replace(serverText, GetDataReadPacket.SpareStringB);
        }

        AlertDialogManager.ShowVerticalNotificationAlertDialog(
            LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code648),
            LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code650), null, serverText, text);
    }
}
