/*
 * Drives the chat button on the map. Each frame it handles button input and, when no broadcast
 * banner is present, posts the latest chat message as one. Both steps are skipped while the detail
 * panel, any listed dialog or page, or a network request is active. Tapping the button removes any
 * banner and opens a chat window sized for the screen's aspect category, and destroying the button
 * closes that window.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using CompilerGenerated;

[System.Serializable]
public class MonoChatButton : MonoBehaviour    
{
    private ChatButton _button;
    
    private MonoMapPageManager _mapPageManager;
	static int CHAT_TEXT_ID = 10229;

    public virtual void Awake()
    {
        // The button calls OpenChatCallBack when pressed.
        _button = new ChatButton(transform, new ButtonCallback(OpenChatCallBack));

        if (GameObject.FindWithTag("MapPageManager"))
            _mapPageManager = (GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))) as
                MonoMapPageManager;

        Vector3 position = transform.position;
        // Pins the button 37 units in from the left and bottom edges, taking the screen centre as
        // the origin. Example: a width of 1136 gives x = -568 + 37 = -531.
        position.x = -GlobalVars.GetScreenWidthForAspect() / 2 + 37;
        transform.position = position;

        position = transform.position;
        position.y = -GlobalVars.GetScreenHeightForAspect() / 2 + 37;
        transform.position = position;
    }

    public virtual void Update()
    {
        // While the map's detail panel is showing, neither input nor banners are handled.
        if (_mapPageManager != null)
            if (_mapPageManager.IsShowDetailPanel())
                return;
        if (GameObject.FindWithTag("ConnectionDialog") != null ||
            GameObject.FindWithTag("ErrorDialog") != null ||
            GameObject.FindWithTag("ExceptionAlertDialog") != null ||
            GameObject.FindWithTag("QuitConfirmDialog") != null ||
            GameObject.FindWithTag("LevelDetailPageManager") != null ||
            GameObject.FindWithTag("FriendBoxPageManager") != null ||
            GameObject.FindWithTag("ViewFriendDetailDialog") != null ||
            GameObject.FindWithTag("FriendDetailPageManager") != null ||
            GameObject.FindWithTag("EquipmentDetailPageManager") != null ||
            GameObject.FindWithTag("LevelEndPageManager") != null ||
            GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
            GameObject.FindWithTag("GeneralDoubleButtonDialog") != null ||
            GameObject.FindWithTag("StoryDialog") != null ||
            GameObject.FindWithTag("ChatWindow") != null ||
            GameObject.FindWithTag("InviteCodeInputDialog") != null ||
            GameObject.FindWithTag("SharePhotoDialog") != null ||
            GameObject.FindWithTag("StageBonusPageManager") != null ||
            GameObject.FindWithTag("ViewEmblemDetailDialog") != null ||
            GameObject.FindWithTag("InsideWorldHelperDialog") != null ||
            GameObject.FindWithTag("SelectRankRewardManager") != null ||
            RequestStatusManager.IsNetworkBusy())
            return;
        _button.ProcessInput();
        // When ChatGeneralLogic.HasUnread returns true, no banner is added this frame.
        if (ChatGeneralLogic.HasUnread())
            return;
        // The tag check prevents a second banner while one exists; once it is gone, the next frame
        // adds another.
        if (!GameObject.FindWithTag("BoardCast"))
        {
            AddBoardCast(ChatGeneralLogic.GetLastMessageWithColor());
        }
    }

    public virtual void OpenChatCallBack()
    {
        if (GameObject.FindWithTag("BoardCast"))
            Object.Destroy(GameObject.FindWithTag("BoardCast"));
        // Only one chat window is created; a tap while one exists just clears the banner.
        if (GameObject.FindWithTag("ChatWindow") == null)
            if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard) Object.Instantiate((AssetBundleDataV2.LoadAsset("MenusV2/ChatRoom/ChatWindowIPad")));
            else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
            {
                Object.Instantiate((AssetBundleDataV2.LoadAsset("MenusV2/ChatRoom/ChatWindowIPhone5")));
            }
            else
                Object.Instantiate((AssetBundleDataV2.LoadAsset("MenusV2/ChatRoom/ChatWindowIPhone")));
    }

    private void AddBoardCast(string str)
    {
        // A null message adds nothing, so the lookup repeats on later frames.
        if (str != null)
        {
            GameObject boardCast =
                (Instantiate((AssetBundleDataV2.LoadAsset("MenusV2/ChatRoom/BoardCast") as GameObject))) as
                    GameObject;
            // The banner is placed relative to this button: 270 right and 59 up on standard
            // screens, 195 right on all others.
            if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
                ((boardCast.transform.Find("UI Root (2D)/Camera/Anchor/Panel/BoardCast") as Transform)).localPosition =
                    transform.localPosition + new Vector3(270, 59, 0);
            else
                ((boardCast.transform.Find("UI Root (2D)/Camera/Anchor/Panel/BoardCast") as Transform)).localPosition =
                    transform.localPosition + new Vector3(195, 0, 0);

            (boardCast.GetComponent(typeof (MonoBoardCast)) as MonoBoardCast).Init(str);
        }
    }

    public virtual void OnDestroy()
    {
        // Closes the chat window along with the button.
        if (GameObject.FindWithTag("ChatWindow"))
            Object.Destroy(GameObject.FindWithTag("ChatWindow"));
    }
}
