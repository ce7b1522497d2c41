/*
 * Shows a dialog with one player's public profile (emblem title, display name, society line, id,
 * level and costume icon) and wires two or three action buttons whose labels and effects depend on
 * the scenario code passed to Init. Init stores the player and the scenario and builds the
 * buttons. Start fills in the profile, either from a friend-list lookup or from the passed
 * FriendItemV2. Update polls the buttons each frame unless a blocking dialog or a network request
 * is active. Each button callback first tears the dialog down through Destroy and then, by the
 * same scenario code, opens another page, sends an add or delete request, or starts a level or PvP
 * match. SetLevel stores the level context that the fight scenarios pass on to later pages and to
 * the level-begin request.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityScript.Lang;
using CompilerGenerated;

/// <summary>
/// Attach to the dialog prefab root. Children such as Button1, Button2 and Button3 (each with a
/// ButtonText child), NameText, Name2Text, SocietyText, NumericalIDText, LevelText, TitleText,
/// PossiveHintText and NotFriendHintText are looked up by path, so renaming any of them in the
/// prefab breaks those lookups.
/// </summary>
[Serializable]
public class MonoViewFriendDetailDialog : MonoBehaviour
{
    /// <summary>
    /// Button wrappers built in Init. Any wrapper left null is skipped by Update; Button3 stays
    /// null in scenarios 3, 5, 6 and 7.
    /// </summary>
    private GeneralLongFunctionButton _Button1;
    private GeneralLongFunctionButton _Button2;
    private GeneralLongFunctionButton _Button3;
    /// <summary>
    /// Created only in scenarios 3, 6 and 7 from a separately instantiated BackButton prefab. It
    /// routes to Button3CallBack and is freed in Destroy.
    /// </summary>
    private BackButton _backButton;
    /// <summary>
    /// Player data passed to Init. It is the profile source when _friendUID is 0, and several
    /// callbacks take the player id from it whatever _friendUID holds.
    /// </summary>
    private FriendItemV2 _friendBase;
    /// <summary>
    /// Level context set by SetLevel. Button1CallBack and Button3CallBack dereference _level in
    /// scenario 3, so SetLevel must run before those paths.
    /// </summary>
    private LevelMetaDataV2 _level;
    private int _levelMode;
    private bool _useStaminaSaved;

    /// <summary>
    /// Localization text ids handed to CommonMenuUIData.SetTextById or
    /// LocalizationGeneralLogicData.GetText; the dialog shows the looked-up text, never the
    /// numbers.
    /// </summary>
    [NonSerialized]
    public static int DEL_FRIEND_TEXT_ID = 10091;

    // Class variables
    [NonSerialized]
    private static int ADD_FRIEND_BUTTON_TEXT_ID = 10092;

    [NonSerialized]
    private static int ADD_FROM_SEARCH_TEXT_ID = 10014;

    [NonSerialized]
    private static int VIEW_ITEM_BUTTON_TEXT_ID = 10012;

    [NonSerialized]
    private static int FIGHT_WITH_FRIEND_BUTTON_TEXT_ID = 10042;

    [NonSerialized]
    private static int FRIEND_IDENTIFY_LABEL_HINT_ID = 10112;

    [NonSerialized]
    private static int FRIEND_LEVEL_LABEL_HINT_ID = 10024;

    [NonSerialized]
    private static int NOT_ADD_FRIEND_LABEL_HINT_ID = 10118;

    [NonSerialized]
    private static int ADD_FRIEND_TO_END_LEVEL_LABEL_HINT_ID = 10119;

    [NonSerialized]
    private static int POSSIVE_LABEL_HINT_ID = 10270;

    [NonSerialized]
    private static int NOT_ADD_FRIEND_ITEMS_HINT_ID = 10271;

    /// <summary>
    /// World position of the costume icon in every scenario except 4, which replaces it with (0,
    /// 10, 48.4).
    /// </summary>
    [NonSerialized]
    private static UnityEngine.Vector3 FRIEND_ICON_POS = new UnityEngine.Vector3((float)(-80), (float)60, 48.4f);

    /// <summary>
    /// Margins from the right and bottom screen edges for NumericalIDText; see the position math in
    /// _ViewFriendDetailDialog_ReadData.
    /// </summary>
    [NonSerialized]
    private static UnityEngine.Vector2 FRIEND_NUM_LABEL_DIST = new UnityEngine.Vector2((float)10, (float)10);

    [NonSerialized]
    private static int ACHIEVEMENT_POINT_HINT_ID = 10571;

    [NonSerialized]
    private static int OPPONENT_NOT_IN_RANGE = 10710;

    [NonSerialized]
    private static int PVP_OPPONENT_NOT_ENOUGH_CONTENT_ID = 10714;

    /// <summary>
    /// Scenario codes for Init. The values 1 to 7 are used as literal case labels in Init and in
    /// the three button callbacks, so changing a value here without changing those cases breaks the
    /// routing.
    /// </summary>
    [NonSerialized]
    public static int FROM_BOX_ONLY_VIEW_DETAIL = 1;

    [NonSerialized]
    public static int FROM_SEARCH_FRIEND = 2;

    [NonSerialized]
    public static int FROM_BOX_FIGHT_VIEW_DETAIL = 3;

    [NonSerialized]
    public static int FROM_LEVEL_END_ADD_FRIEND = 4;

    [NonSerialized]
    public static int FROM_NOTIFICATION = 5;

    [NonSerialized]
    public static int PVP_FRIEND_VIEW_DETAIL = 6;

    [NonSerialized]
    public static int PVP_COMMUNITY_VIEW_DETAIL = 7;

    /// <summary>
    /// Scenario code from Init. It selects the button labels, the layout and the branch taken by
    /// every callback.
    /// </summary>
    private int _scanior;
    /// <summary>
    /// Costume icon created in _ViewFriendDetailDialog_ReadData. It is parented to this dialog and
    /// is also destroyed explicitly in Destroy.
    /// </summary>
    private UnityEngine.GameObject _friendIconView;
    /// <summary>
    /// Id used for friend-list lookups; 0 means use _friendBase instead.
    /// </summary>
    private int _friendUID;

    public virtual void Awake()
    {
    }

    /// <summary>
    /// Must run before Start, which reads _friendUID, _friendBase and _scanior. Calling it right
    /// after instantiating the prefab works because Unity defers Start until just before the
    /// object's first Update. A scenario outside 1 to 7 throws, but only after the three fields are
    /// stored.
    /// </summary>
    public virtual void Init(int friendID, FriendItemV2 friendBase, int scanior)
    {
        _friendUID = friendID;
        _scanior = scanior;
        _friendBase = friendBase;
        UnityEngine.GameObject backButton = null;
        switch (_scanior)
        {
            // Viewing a listed friend: Button1 opens the detail page, Button2 offers deletion and
            // Button3 only closes.
            case 1: // FROM_BOX_ONLY_VIEW_DETAIL
                _Button1 = new GeneralLongFunctionButton(transform.Find("Button1"), new ButtonCallback(() => Button1CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button1/ButtonText"), MonoViewFriendDetailDialog.ADD_FROM_SEARCH_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                _Button2 = new GeneralLongFunctionButton(transform.Find("Button2"), new ButtonCallback(() => Button2CallBack()));
                {
                    // The delete label is gray with the highlight shader when the lookup finds an
                    // established friend. It is vermilion otherwise, including when the lookup
                    // returns null.
                    FriendItemV2 someFriend = FriendGeneralLogicV2.FindFriend(_friendUID);
                    if (someFriend != null && someFriend.IsEstablishedFlagSet())
                    {
                        CommonMenuUIData.SetTextById(transform.Find("Button2/ButtonText"), MonoViewFriendDetailDialog.DEL_FRIEND_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
                        _Button2.ApplyHighlightShader();
                    }
                    else
                    {
                        CommonMenuUIData.SetTextById(transform.Find("Button2/ButtonText"), MonoViewFriendDetailDialog.DEL_FRIEND_TEXT_ID, CommonMenuUIData.ColorVermilion, true);
                    }
                }

                _Button3 = new GeneralLongFunctionButton(transform.Find("Button3"), new ButtonCallback(() => Button3CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button3/ButtonText"), MonoViewFriendDetailDialog.VIEW_ITEM_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
                break;

            case 2: // FROM_SEARCH_FRIEND
                // Search result: Button1 sends an add request, Button2 opens the detail page and
                // Button3 only closes.
                _Button1 = new GeneralLongFunctionButton(transform.Find("Button1"), new ButtonCallback(() => Button1CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button1/ButtonText"), MonoViewFriendDetailDialog.ADD_FRIEND_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                _Button2 = new GeneralLongFunctionButton(transform.Find("Button2"), new ButtonCallback(() => Button2CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button2/ButtonText"), MonoViewFriendDetailDialog.ADD_FROM_SEARCH_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                _Button3 = new GeneralLongFunctionButton(transform.Find("Button3"), new ButtonCallback(() => Button3CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button3/ButtonText"), MonoViewFriendDetailDialog.VIEW_ITEM_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
                break;

            case 3: // FROM_BOX_FIGHT_VIEW_DETAIL
                _Button1 = new GeneralLongFunctionButton(transform.Find("Button1"), new ButtonCallback(() => Button1CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button1/ButtonText"), MonoViewFriendDetailDialog.FIGHT_WITH_FRIEND_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                _Button2 = new GeneralLongFunctionButton(transform.Find("Button2"), new ButtonCallback(() => Button2CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button2/ButtonText"), MonoViewFriendDetailDialog.ADD_FROM_SEARCH_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                // Fight choice from the friend box. A standalone BackButton is spawned in place of
                // the layout's Button3 and forced to z = 50. The passive-skill panel is built here
                // from _friendBase.
                backButton = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as UnityEngine.GameObject;
                _backButton = new BackButton(backButton.transform, new ButtonCallback(() => Button3CallBack()));
                {
                    int tempZ = 50;
                    // Transform.position returns a struct copy, so the z edit only takes effect
                    // when the copy is assigned back.
                    UnityEngine.Vector3 pos = backButton.transform.position;
                    pos.z = tempZ;
                    backButton.transform.position = pos;
                }

                _CreatePossiveView_ReadPublicData();
                break;

            case 4: // FROM_LEVEL_END_ADD_FRIEND
                // Level end: Button1 adds the player if they are not yet a friend, Button2 opens
                // the detail page and Button3 only closes.
                _Button1 = new GeneralLongFunctionButton(transform.Find("Button1"), new ButtonCallback(() => Button1CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button1/ButtonText"), MonoViewFriendDetailDialog.ADD_FRIEND_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                _Button2 = new GeneralLongFunctionButton(transform.Find("Button2"), new ButtonCallback(() => Button2CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button2/ButtonText"), MonoViewFriendDetailDialog.ADD_FROM_SEARCH_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                _Button3 = new GeneralLongFunctionButton(transform.Find("Button3"), new ButtonCallback(() => Button3CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button3/ButtonText"), MonoViewFriendDetailDialog.VIEW_ITEM_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
                break;

            case 5: // FROM_NOTIFICATION
                _Button1 = new GeneralLongFunctionButton(transform.Find("Button1"), new ButtonCallback(() => Button1CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button1/ButtonText"), MonoViewFriendDetailDialog.ADD_FROM_SEARCH_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                _Button2 = new GeneralLongFunctionButton(transform.Find("Button2"), new ButtonCallback(() => Button2CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button2/ButtonText"), MonoViewFriendDetailDialog.VIEW_ITEM_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                // The notification scenario has only two actions. Button3 is hidden by zero scale
                // and never wrapped, so its callback cannot fire.
                transform.Find("Button3").localScale = UnityEngine.Vector3.zero;
                break;

            case 6: // PVP_FRIEND_VIEW_DETAIL
            case 7: // PVP_COMMUNITY_VIEW_DETAIL
                // Both PvP scenarios share one layout: Button1 starts the match, Button2 opens the
                // detail page and the spawned back button returns to the box. No passive panel is
                // built here.
                _Button1 = new GeneralLongFunctionButton(transform.Find("Button1"), new ButtonCallback(() => Button1CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button1/ButtonText"), MonoViewFriendDetailDialog.OPPONENT_NOT_IN_RANGE, CommonMenuUIData.ColorWhite, true);

                _Button2 = new GeneralLongFunctionButton(transform.Find("Button2"), new ButtonCallback(() => Button2CallBack()));
                CommonMenuUIData.SetTextById(transform.Find("Button2/ButtonText"), MonoViewFriendDetailDialog.ADD_FROM_SEARCH_TEXT_ID, CommonMenuUIData.ColorWhite, true);

                backButton = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as UnityEngine.GameObject;
                _backButton = new BackButton(backButton.transform, new ButtonCallback(() => Button3CallBack()));
                {
                    int tempZ = 50;
                    UnityEngine.Vector3 pos = backButton.transform.position;
                    pos.z = tempZ;
                    backButton.transform.position = pos;
                }
                break;

            default:
                // Any scenario code without a case ends here.
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    /// <summary>
    /// Fills the passive-skill area for scenario 3. Skills come from the item in the player's
    /// equipment slot 0 and are shown only when that player is in the local friend list or is a
    /// community member. Otherwise NotFriendHintText is scaled up to replace the panel and
    /// PossiveHintText is hidden.
    /// </summary>
    private void _CreatePossiveView_ReadPublicData()
    {
        if (_friendBase != null &&
            (FriendGeneralLogicV2.FindFriend(_friendBase.GetPlayerId()) != null ||
            CommunityGeneralLogic.GetMember(_friendBase.GetPlayerId()) != null))
        {
            // Builds the slot-0 item from its id, level and star, its skill count (narrowed to
            // byte) and its skill id and level arrays.
            EquipmentMetaBase emb = new EquipmentMetaBase(_friendBase.GetEquipedItemId(0), _friendBase.GetEquipedItemLevel(0), _friendBase.GetEquipedItemStar(0),
                (byte)_friendBase.GetEquipedItemSkillCount(0), _friendBase.GetEquipedItemSkillIdsAt(0), _friendBase.GetEquipedItemSkillLevelsAt(0));
            // At most two skill frames are created. A skill with an empty summary is skipped, so
            // skillViews can end up shorter than skillCnt.
            int skillCnt = Mathf.Min(emb.GetSkillCount(), 2);
            var skillViews = new System.Collections.Generic.List<UnityEngine.Transform>();
            for (int i = 0; i < skillCnt; i++)
            {
                string skillname = emb.GetSkillSummary(i);
                if (string.IsNullOrEmpty(skillname))
                {
                    continue;
                }
                UnityEngine.Transform thisp = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/SkillFrame")) as UnityEngine.GameObject).transform;
                CommonMenuUIData.SetTextWithFont(thisp.Find("TitleText"), skillname, CommonMenuUIData.ColorOrange, true);
                string desp = null;
                // A positive skill level gets the two-color description plus level and bonus props
                // on the frame. A level of 0 or below gets the plain description in gray.
                if (emb.GetSkillLevel(i) > 0)
                {
                    desp = emb.GetColoredSkillDescription(i, emb.GetSkillLevel(i), CommonMenuUIData.ColorGrayMedium, CommonMenuUIData.ColorSkyBlue);
                    CommonMenuUIData.SetText(thisp.Find("DespText"), desp);
                    MonoEquipmentDetailPageManager.SetupSkillFramePropLevels(thisp, emb.GetSkillLevel(i), emb.GetSkillBonus(i));
                }
                else
                {
                    desp = emb.GetSkillDescription(i);
                    CommonMenuUIData.SetTextWithFont(thisp.Find("DespText"), desp, CommonMenuUIData.ColorGrayMedium, true);
                }
                skillViews.Add(thisp);
            }
            for (int i = 0; i < skillViews.Count; i++)
            {
                // Frames are centered horizontally 440 units apart. With two frames, (i - 0.5) *
                // 440 gives -220 and 220; with one frame the offset is 0.
                float xOffset = ((i - (skillViews.Count - 1.0f) / 2.0f) * 440.0f);
                skillViews[i].position = new UnityEngine.Vector3(xOffset, skillViews[i].position.y, skillViews[i].position.z);
                // Each frame sits 95 units below PossiveHintText. Positions are set in world space
                // before parenting, and assigning Transform.parent keeps the world position, so
                // the layout survives the reparent.
                skillViews[i].position = new UnityEngine.Vector3(skillViews[i].position.x,
                    (transform.Find("PossiveHintText").position.y - 95.0f), skillViews[i].position.z);
                skillViews[i].parent = transform;
            }
            CommonMenuUIData.SetTextById(transform.Find("PossiveHintText"), MonoViewFriendDetailDialog.POSSIVE_LABEL_HINT_ID, CommonMenuUIData.ColorOrange, true);
        }
        else
        {
            // Not a friend or community member: only the hint is shown, at scale 7.
            transform.Find("NotFriendHintText").localScale = UnityEngine.Vector3.one * 7.0f;
            CommonMenuUIData.SetTextById(transform.Find("NotFriendHintText"), MonoViewFriendDetailDialog.NOT_ADD_FRIEND_ITEMS_HINT_ID, CommonMenuUIData.ColorOrange, true);
            transform.Find("PossiveHintText").localScale = UnityEngine.Vector3.zero;
        }
    }

    /// <summary>
    /// Shows the shared GeneralFG backdrop at ScaleLarge, which Destroy later sets to zero, then
    /// fills in the profile.
    /// </summary>
    public virtual void Start()
    {
        UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
        _ViewFriendDetailDialog_ReadData();
    }

    /// <summary>
    /// Fills the profile texts and spawns the costume icon. If the player cannot be resolved, the
    /// method returns and the prefab's default texts stay. That happens when a nonzero _friendUID
    /// finds no friend, or when the id is 0 and _friendBase is null.
    /// </summary>
    private void _ViewFriendDetailDialog_ReadData()
    {
        FriendItemV2 a = _friendUID == 0
            ? _friendBase
            : FriendGeneralLogicV2.FindFriend(_friendUID);
        if (RuntimeServices.EqualityOperator(a, null))
        {
            return;
        }

        // When the emblem title is empty, NameText and SocietyText move up 40 units into its
        // space. A nonempty title leaves them in place.
        float paddingInit = a.GetEmblemName().Length != 0 ? 0 : 40;
        UnityEngine.Vector3 tempFriendIconPos = MonoViewFriendDetailDialog.FRIEND_ICON_POS;

        // Setup NameText
        {
            Transform nameTrans = transform.Find("NameText");
            Vector3 nameLocScreenPos = nameTrans.position;

            nameLocScreenPos.y += paddingInit;
            nameTrans.position = nameLocScreenPos;
        }
        // Setup SocietyText
        {
            Transform socTrans = transform.Find("SocietyText");
            Vector3 socLocScreenPos = socTrans.position;

            socLocScreenPos.y += paddingInit;
            socTrans.position = socLocScreenPos;
        }
        CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"), a.GetEmblemName(), CommonMenuUIData.ColorOrange, true);
        // The level-end scenario appends a hint to the name and moves NameText and LevelText to
        // fixed local spots. It also centers the icon at (0, 10, 48.4) and shows Name2Text at
        // scale 6.5.
        if (_scanior == MonoViewFriendDetailDialog.FROM_LEVEL_END_ADD_FRIEND)
        {
            CommonMenuUIData.SetTextWithFont(transform.Find("NameText"), a.GetDisplayName() +
                LocalizationGeneralLogicData.GetText(MonoViewFriendDetailDialog.NOT_ADD_FRIEND_LABEL_HINT_ID), CommonMenuUIData.ColorWhite, true);
            transform.Find("NameText").localPosition = new UnityEngine.Vector3(-250, 140,
                -0.01f);
            transform.Find("LevelText").localPosition = new UnityEngine.Vector3(0, -60,
                -0.01f);
            tempFriendIconPos = new UnityEngine.Vector3(0, 10, 48.4f);
            CommonMenuUIData.SetTextById(transform.Find("Name2Text"), MonoViewFriendDetailDialog.ADD_FRIEND_TO_END_LEVEL_LABEL_HINT_ID, CommonMenuUIData.ColorOrange, true);
            transform.Find("Name2Text").localScale = UnityEngine.Vector3.one * 6.5f;
        }
        else
        {
            CommonMenuUIData.SetTextWithFont(transform.Find("NameText"), a.GetDisplayName(), CommonMenuUIData.ColorWhite, false);
        }
        // The society line shows the ACHIEVEMENT_POINT_HINT_ID text, a colon and the society name.
        // With no society name the line is hidden by zero scale.
        if (!string.IsNullOrEmpty(a.GetSocietyName()))
        {
            CommonMenuUIData.SetTextWithFont(transform.Find("SocietyText"),
                LocalizationGeneralLogicData.GetText(MonoViewFriendDetailDialog.ACHIEVEMENT_POINT_HINT_ID) + ": " + a.GetSocietyName(), CommonMenuUIData.ColorSkyBlue, true);
        }
        else
        {
            transform.Find("SocietyText").localScale = UnityEngine.Vector3.zero;
        }
        // Setup NumericalIDText
        if (!string.IsNullOrEmpty(a.GetPlayerNickName()))
        {
            // The label is shown only when the nickname is nonempty, yet it displays
            // FRIEND_IDENTIFY_LABEL_HINT_ID's text followed by the player id.
            CommonMenuUIData.SetTextWithFont(transform.Find("NumericalIDText"),
                LocalizationGeneralLogicData.GetText(MonoViewFriendDetailDialog.FRIEND_IDENTIFY_LABEL_HINT_ID) + a.GetPlayerId(), CommonMenuUIData.ColorGrayLight, false);
            // Pins the label near the bottom-right corner in world units. With a 960 by 640 aspect
            // size, x = 480 - 10 = 470 and y = -320 + 10 = -310.
            float weight = GlobalVars.GetScreenWidthForAspect() / 2 - (MonoViewFriendDetailDialog.FRIEND_NUM_LABEL_DIST.x);
            {
                Transform numIDTrans = transform.Find("NumericalIDText");
                Vector3 numIDLocScreenPos = numIDTrans.position;
                numIDLocScreenPos.x = weight;
                numIDTrans.position = numIDLocScreenPos;
            }
            float height = -GlobalVars.GetScreenHeightForAspect() / 2 + (MonoViewFriendDetailDialog.FRIEND_NUM_LABEL_DIST.y);
            {
                Transform numIDTrans = transform.Find("NumericalIDText");
                Vector3 numIDLocScreenPos = numIDTrans.position;
                numIDLocScreenPos.y = height;
                numIDTrans.position = numIDLocScreenPos;
            }
        }
        else
        {
            transform.Find("NumericalIDText").localScale = UnityEngine.Vector3.zero;
        }
        CommonMenuUIData.SetTextWithFont(transform.Find("LevelText"), LocalizationGeneralLogicData.GetText(MonoViewFriendDetailDialog.FRIEND_LEVEL_LABEL_HINT_ID) + a.GetLevel(), CommonMenuUIData.ColorWhite, false);
        // The icon is placed in world space and then parented. The UV setup further down reads the
        // Icon child's material, which may be swapped first.
        _friendIconView = UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(
            "MenusV2/Friend/FriendIcon") as UnityEngine.GameObject)) as UnityEngine.GameObject;
        _friendIconView.transform.position = tempFriendIconPos;
        _friendIconView.transform.parent = transform;
        // Costume indices are 1-based across sprite sheets of IconsPerSheet icons each, and (index
        // - 1) / IconsPerSheet picks the sheet. For example, with 64 per sheet, index 64 stays on
        // the base sheet, while index 70 moves to sheet 1 and becomes local index 70 - 64 = 6.
        int costumeIndex = a.GetInfiniteLevelPointValue();
        int additionalSpriteSheet = (costumeIndex - 1) / CostumeGeneralLogicV2.IconsPerSheet;
        if (additionalSpriteSheet > 0)
        {
            // Extra-sheet materials are cached in the static FriendFrame.MaterialCache keyed by
            // sheet number. Each sheet asset therefore loads once, and every user of that cache
            // shares it.
            if (!FriendFrame.MaterialCache.ContainsKey(additionalSpriteSheet))
            {
                FriendFrame.MaterialCache.Add(additionalSpriteSheet, (UnityEngine.Material)(AssetBundleDataV2.LoadAsset("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons" + additionalSpriteSheet) as UnityEngine.Material));
            }

            _friendIconView.transform.Find("Icon").renderer.material = FriendFrame.MaterialCache[additionalSpriteSheet];
            costumeIndex -= (additionalSpriteSheet * CostumeGeneralLogicV2.IconsPerSheet);
        }
        // Texture size is read after any material swap, so the UVs are computed for the sheet
        // actually shown.
        int textureW = _friendIconView.transform.Find("Icon").renderer.material.mainTexture.width;
        int textureH = _friendIconView.transform.Find("Icon").renderer.material.mainTexture.height;
        ((UnityEngine.MeshFilter)(_friendIconView.transform.Find("Icon").GetComponent(typeof(UnityEngine.MeshFilter)))).mesh.uv = FriendGeneralLogicDataV2.GetFriendIconUvs(costumeIndex, textureW, textureH);
    }

    public virtual void Update()
    {
        // Buttons are ignored while any blocking dialog is open or while
        // RequestStatusManager.IsNetworkBusy() returns true, so taps cannot stack actions over
        // those states.
        if ((UnityEngine.GameObject.FindWithTag("ConnectionDialog") != null ||
            UnityEngine.GameObject.FindWithTag("ErrorDialog") != null ||
            UnityEngine.GameObject.FindWithTag("ExceptionAlertDialog") != null ||
            UnityEngine.GameObject.FindWithTag("QuitConfirmDialog") != null ||
            UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
            RequestStatusManager.IsNetworkBusy()))
        {
            return;
        }

        // Input is polled for Button3, Button2, Button1 and then the back button. A callback calls
        // Destroy, but Unity defers destruction to the end of the frame, so the buttons after it
        // are still polled this frame.
        if (_Button3 != null)
        {
            _Button3.ProcessInput();
        }

        if (_Button2 != null)
        {
            _Button2.ProcessInput();
        }

        if (_Button1 != null)
        {
            _Button1.ProcessInput();
        }

        if (_backButton != null)
        {
            _backButton.ProcessInput();
        }
    }

    /// <summary>
    /// Tears the dialog down. The dialog object and the icon are destroyed; Unity defers this to
    /// the end of the frame, so fields stay readable for the rest of the calling callback.
    /// GeneralFG is hidden, and the back button is freed separately because the shown code never
    /// parents it to this dialog.
    /// </summary>
    public virtual void Destroy()
    {
        UnityEngine.Object.Destroy(base.gameObject);
        UnityEngine.Object.Destroy(_friendIconView);
        UnityEngine.GameObject.Find("GeneralFG").transform.localScale = UnityEngine.Vector3.zero;
        if (_backButton != null)
        {
            _backButton.DestroyButton();
        }
    }

    /// <summary>
    /// Primary action. Any open FriendBoxPageManager is closed and the dialog is destroyed before
    /// the scenario branch runs. The branch still reads this object's fields, which works because
    /// destruction is deferred.
    /// </summary>
    public virtual void Button1CallBack()
    {
        if (UnityEngine.GameObject.Find("FriendBoxPageManager") != null)
        {
            ((MonoFriendBoxPageManager)(UnityEngine.GameObject.Find("FriendBoxPageManager")
                .GetComponent(typeof(MonoFriendBoxPageManager)))).Destroy();
        }

        this.Destroy();

        FriendItemV2 someFriend = null;
        switch (_scanior)
        {
            case 1: // FROM_BOX_ONLY_VIEW_DETAIL
                // Existence is checked by object name, but the component is fetched by tag, so the
                // instantiated FriendDetailPageManager prefab must carry that tag.
                if (UnityEngine.GameObject.Find("FriendDetailPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
                }
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).Init(FriendGeneralLogicV2.FindFriend(_friendUID), MonoFriendDetailPageManager.FROM_VIEW_FRIENDLIST_PAGE);
                break;

            case 2: // FROM_SEARCH_FRIEND
                // Sends the add-friend packet directly for _friendBase's player id.
                AddFriendWritePacket packet = new AddFriendWritePacket(_friendBase.GetPlayerId());
                bool sendPackageState = MonoNetworkManagerV2.GetInstance().SendPack(packet);
                break;

            case 3: // FROM_BOX_FIGHT_VIEW_DETAIL
                // Fight with a friend. The squad is filled from the resolved player when one is
                // found. The level values are then seeded from the player's stamina, supporting
                // items and soft coins, the stamina text is hidden, and the level-begin request is
                // sent with the SetLevel context.
                someFriend = _friendUID == 0
                    ? _friendBase
                    : FriendGeneralLogicV2.FindFriend(_friendUID);
                if (!RuntimeServices.EqualityOperator(someFriend, null))
                {
                    LevelGeneralLogicV2.InitSquadData(someFriend.GetPlayerId(),
                        someFriend.GetLevel(),
                        someFriend.GetEquipedItemIds(),
                        someFriend.GetEquipedItemLevels(),
                        someFriend.GetEquipedItemStars(),
                        someFriend.GetEquipedItemSkillIds(),
                        someFriend.GetEquipedItemSkillLevels(),
                        someFriend.GetVipLevel());
                }

                LevelGeneralLogicV2.SetWaveNumber(PlayerGeneralLogicV2.GetStamina());
                LevelGeneralLogicV2.SetComboCount(VIPGeneralLogic.GetSupportingItems());
                LevelGeneralLogicV2.SetKillCount(PlayerGeneralLogicV2.GetSoftCoins());

                if ((bool)UnityEngine.GameObject.FindWithTag("PlayerProps"))
                {
                    ((MonoPlayerProps)(UnityEngine.GameObject.FindWithTag("PlayerProps").GetComponent(typeof(MonoPlayerProps)))).SetHideStaminaDetailText();
                }

                // Requires SetLevel to have run, since _level is dereferenced here.
                RequestStatusManager.SendLevelBegin(_level.GetLvMetaId(), _levelMode, _useStaminaSaved);
                break;

            case 6: // PVP_FRIEND_VIEW_DETAIL
            case 7: // PVP_COMMUNITY_VIEW_DETAIL
                someFriend = _friendUID == 0
                    ? _friendBase
                    : FriendGeneralLogicV2.FindFriend(_friendUID);
                if (!RuntimeServices.EqualityOperator(someFriend, null))
                {
                    LevelGeneralLogicV2.InitSquadData(someFriend.GetPlayerId(),
                        someFriend.GetLevel(),
                        someFriend.GetEquipedItemIds(),
                        someFriend.GetEquipedItemLevels(),
                        someFriend.GetEquipedItemStars(),
                        someFriend.GetEquipedItemSkillIds(),
                        someFriend.GetEquipedItemSkillLevels(),
                        someFriend.GetVipLevel());

                    LevelGeneralLogicV2.SetWaveNumber(PlayerGeneralLogicV2.GetStamina());

                    if ((bool)UnityEngine.GameObject.FindWithTag("PlayerProps"))
                    {
                        ((MonoPlayerProps)(UnityEngine.GameObject.FindWithTag("PlayerProps").GetComponent(typeof(MonoPlayerProps)))).SetHideStaminaDetailText();
                    }

                    // PvP is refused when the level gap exceeds PVP_DIFF_LEVEL_LIMIT. For levels
                    // 30 and 22 the gap is 8, so a limit of 5 shows the dialog and a limit of 10
                    // proceeds. If the player was not resolved, neither path runs and the callback
                    // ends with the dialog already destroyed.
                    if (Mathf.Abs(someFriend.GetLevel() - PlayerGeneralLogicV2.GetExpLevel()) > PvPGeneralLogic.PVP_DIFF_LEVEL_LIMIT)
                    {
                        // Reuses an open single-button dialog instead of stacking a second one. A
                        // new dialog is found by tag, not by the FailDialog name it is given.
                        if (UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
                        {
                            UnityEngine.GameObject news = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate((UnityEngine.GameObject)(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"))));
                            news.name = "FailDialog";
                        }
                        ((MonoGeneralSingleButtonDialog)(UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)))).Init(10470, MonoViewFriendDetailDialog.PVP_OPPONENT_NOT_ENOUGH_CONTENT_ID, null);
                    }
                    else
                    {
                        // Marking the level begin request as done and switching the level type
                        // to PvP is the only step this branch takes to start the match.
                        RequestStatusManager.SetDone(RequestStatusManager.LevelBeginRequest);
                        LevelGeneralLogicV2.SetLevelType(MapGeneralLogicDataV2.PVP_LEVEL_BASE_ID);
                    }
                }
                break;

            case 4: // FROM_LEVEL_END_ADD_FRIEND
                // Level-end add: a request is sent only if the player is not already in the friend
                // list. Otherwise a single-button dialog is shown with fixed text ids.
                if (RuntimeServices.EqualityOperator(FriendGeneralLogicV2.FindFriend(_friendBase.GetPlayerId()), null))
                {
                    RequestStatusManager.SendAddFriend(_friendBase.GetPlayerId());
                }
                else
                {
                    UnityEngine.GameObject obj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate((UnityEngine.GameObject)(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"))));
                    obj.name = "AddFriendRstDialog";
                    ((MonoGeneralSingleButtonDialog)(obj.GetComponent(typeof(MonoGeneralSingleButtonDialog)))).Init(10098, 10116, null);
                }
                break;

            case 5: // FROM_NOTIFICATION
                // Closes the notification box if one is present (checked by tag, fetched by name),
                // then opens the detail page for _friendBase.
                if (UnityEngine.GameObject.FindWithTag("NotificationBoxPageManager") != null)
                {
                    ((MonoNotificationBoxPageManager)(UnityEngine.GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager)))).Destroy();
                }
                if (UnityEngine.GameObject.Find("FriendDetailPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
                }
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).Init(_friendBase, MonoFriendDetailPageManager.FROM_NOTIFICATION);
                break;

            default:
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    /// <summary>
    /// Confirm action of the delete dialog built in Button2CallBack scenario 1. It sends a delete
    /// packet for _friendUID, not for _friendBase's player id.
    /// </summary>
    public virtual void DelFriendRequest()
    {
        DeleteFriendWritePacket packet = new DeleteFriendWritePacket(_friendUID);
        bool sendPackageState = MonoNetworkManagerV2.GetInstance().SendPack(packet);
    }

    /// <summary>
    /// Secondary action, run after the dialog is destroyed. Scenarios 3, 4, 6 and 7 show GeneralFG
    /// again at ScaleLarge because Destroy set it to zero. Scenario 5 only closes.
    /// </summary>
    public virtual void Button2CallBack()
    {
        this.Destroy();

        switch (_scanior)
        {
            case 1://FROM_BOX_ONLY_VIEW_DETAIL
                // Reuses an open double-button dialog. It is then given the delete title, the
                // built text, two button labels and DelFriendRequest as its callback.
                if (UnityEngine.GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "GeneralDoubleButtonDialog";
                }

                // Every '#' in text 10136 is replaced with the resolved player's display name, or
                // removed when the player cannot be resolved. Text without '#' is used as is.
                string text = LocalizationGeneralLogicData.GetText(10136);
                Regex pattern = null;
                pattern = new Regex("#");
                if (pattern.IsMatch(text))
                {
                    FriendItemV2 someFriend = _friendUID == 0
                        ? _friendBase
                        : FriendGeneralLogicV2.FindFriend(_friendUID);
                    if (someFriend != null)
                    {
                        text = pattern.Replace(text, someFriend.GetDisplayName());
                    }
                    else
                    {
                        text = pattern.Replace(text, string.Empty);
                    }
                }

                ((MonoGeneralDoubleButtonDialog)(UnityEngine.GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog)))).Init(LocalizationGeneralLogicData.GetText(MonoViewFriendDetailDialog.DEL_FRIEND_TEXT_ID), text, null, null, LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10006), LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10040), (ICallable)new ButtonCallback(DelFriendRequest));
                break;

            case 2://FROM_SEARCH_FRIEND
                // The search scenario closes the search page before opening the detail page for
                // _friendBase.
                if ((bool)UnityEngine.GameObject.Find("FriendSearchPageManager"))
                {
                    ((MonoFriendSearchPageManager)(UnityEngine.GameObject.Find(
                        "FriendSearchPageManager").GetComponent(typeof(MonoFriendSearchPageManager)))).Destroy();
                }

                if (UnityEngine.GameObject.Find("FriendDetailPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
                }
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).Init(_friendBase, MonoFriendDetailPageManager.FROM_VIEW_SEARCH_FRIEND_PAGE);
                break;

            case 3://FROM_BOX_FIGHT_VIEW_DETAIL
                // The fight and PvP scenarios also pass the SetLevel context on to the detail
                // page.
                if (UnityEngine.GameObject.Find("FriendDetailPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
                }
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).Init(_friendBase, MonoFriendDetailPageManager.FROM_VIEW_FIGHT_FRIEND_PAGE);
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).SetLevel(this._level, this._levelMode, this._useStaminaSaved);
                UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
                break;

            case 6://PVP_FRIEND_VIEW_DETAIL
                if (UnityEngine.GameObject.Find("FriendDetailPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
                }
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).Init(_friendBase, MonoFriendDetailPageManager.FROM_VIEW_PVP_FRIEND_PAGE);
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).SetLevel(this._level, this._levelMode, this._useStaminaSaved);
                UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
                break;

            case 7://PVP_COMMUNITY_VIEW_DETAIL
                if (UnityEngine.GameObject.Find("FriendDetailPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
                }
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).Init(_friendBase, MonoFriendDetailPageManager.FROM_VIEW_PVP_COMMUNITY_PAGE);
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).SetLevel(this._level, this._levelMode, this._useStaminaSaved);
                UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
                break;

            case 4://FROM_LEVEL_END_ADD_FRIEND
                if (UnityEngine.GameObject.Find("FriendDetailPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
                }
                ((MonoFriendDetailPageManager)(UnityEngine.GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)))).Init(_friendBase, MonoFriendDetailPageManager.FROM_LEVEL_END_ADD_FRIEND_PAGE);
                UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
                break;

            case 5://FROM_NOTIFICATION
                break;

            default:
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    /// <summary>
    /// Close or back action. Scenarios 1, 2, 4 and 5 only close the dialog. The fight and PvP
    /// scenarios return to the friend box, creating and initializing it only when none exists; an
    /// existing box is left as it is, and GeneralFG is shown again in either case.
    /// </summary>
    public virtual void Button3CallBack()
    {
        this.Destroy();
        switch (_scanior)
        {
            case 1://FROM_BOX_ONLY_VIEW_DETAIL
                break;

            case 2://FROM_SEARCH_FRIEND
                break;

            case 4://FROM_LEVEL_END_ADD_FRIEND
                break;

            case 3://FROM_BOX_FIGHT_VIEW_DETAIL
                if (UnityEngine.GameObject.Find("FriendBoxPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager")).name = "FriendBoxPageManager";

                    int chooseFightType;
                    chooseFightType = default(int);
                    // The box mode follows the level id: community war level, world boss level, or
                    // otherwise the plain friend box. This needs SetLevel to have run.
                    int curLevelID = _level.GetLvMetaId();
                    if (curLevelID == MapGeneralLogicDataV2.COMMUNITY_WAR_LEVEL_ID)
                        chooseFightType = MonoFriendBoxPageManager.CHOOSE_FIGHT_COMMUNITY_BOX;
                    else if (curLevelID == MapGeneralLogicDataV2.WORLD_BOSS_LEVEL_ID)
                        chooseFightType = MonoFriendBoxPageManager.CHOOSE_FIGHT_WORLDBOSS;
                    else
                        chooseFightType = MonoFriendBoxPageManager.CHOOSE_FIGHT_FRIEND_BOX;

                    ((MonoFriendBoxPageManager)(UnityEngine.GameObject
                        .Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)))).Init(
                            chooseFightType
                        );
                    ((MonoFriendBoxPageManager)(UnityEngine.GameObject
                        .Find("FriendBoxPageManager")
                        .GetComponent(typeof(MonoFriendBoxPageManager)))).SetLevel(this._level, this._levelMode,
                                                                             this._useStaminaSaved);
                }
                UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
                break;

            case 6://PVP_FRIEND_VIEW_DETAIL
                if (UnityEngine.GameObject.Find("FriendBoxPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager")).name = "FriendBoxPageManager";
                    ((MonoFriendBoxPageManager)(UnityEngine.GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)))).Init(MonoFriendBoxPageManager.PVP_FRIEND_VIEW_BOX);
                    ((MonoFriendBoxPageManager)(UnityEngine.GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)))).SetLevel(this._level, this._levelMode, this._useStaminaSaved);
                }
                UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
                break;

            case 7://PVP_COMMUNITY_VIEW_DETAIL
                if (UnityEngine.GameObject.Find("FriendBoxPageManager") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager")).name = "FriendBoxPageManager";
                    ((MonoFriendBoxPageManager)(UnityEngine.GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)))).Init(MonoFriendBoxPageManager.PVP_COMMUNITY_VIEW_BOX);
                    ((MonoFriendBoxPageManager)(UnityEngine.GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)))).SetLevel(this._level, this._levelMode, this._useStaminaSaved);
                }
                UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
                break;

            case 5://FROM_NOTIFICATION
                break;

            default:
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    /// <summary>
    /// Stores the level context. Call it before any fight or PvP button can be pressed, since those
    /// callbacks pass on or dereference these fields.
    /// </summary>
    public virtual void SetLevel(LevelMetaDataV2 level, int mode, bool useStaminaSaved)
    {
        this._level = level;
        this._levelMode = mode;
        this._useStaminaSaved = useStaminaSaved;
    }
}
