/*
 * Lays out and animates one level button on an endless tower map. UpdateMapFrameworks takes the
 * current level number and rebuilds from it the current button, a window of neighbor level buttons
 * and the tower segments behind them. Pass and fail flags on the level metadata make it start
 * PlayNewEffect or AnimateFail. Each of these displaces every piece and hands it to a Porter, and
 * UpdateNewEffect advances that porter. IsLevelChanged and the dialogs in ProcessInput wait until
 * the porter holds no goods. SelfClear destroys everything built here and finishes any pending
 * porter goods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using CompilerGenerated;


[Serializable]
public class InfiniteLevelButton : LevelButtonV2
{
    /// <summary>
    /// Creates empty neighbor and tower collections and a new porter, then sets the static layout
    /// values. mMaxInfiniteLevelNum is the total level count minus three, so 10 levels give 7. The
    /// tower heights depend on whether the screen is in the standard aspect category.
    /// </summary>
    public InfiniteLevelButton(Boo.Lang.ICallable result, LevelMetaDataV2 lmd, Transform pfb)
        : base(result, lmd, pfb)
    {
        _neighborLevels = new Dictionary<int, GameObject>();
        _startNeighbor = 0;
        _endNeighbor = 0;
        _tower = new List<GameObject>();
        _porter = new Porter();
        mMaxInfiniteLevelNum = lmd._GetTotalLevelCount(MapGeneralLogicDataV2._GCId) - 3;
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            mTowerBottomHeight = TOWER_BOTTOM_HEIGHT_STANDARD;
            mTowerTopHeight = TOWER_TOP_HEIGHT_STANDARD;
        }
        else
        {
            mTowerBottomHeight = TOWER_BOTTOM_HEIGHT_WIDE;
            mTowerTopHeight = TOWER_TOP_HEIGHT_WIDE;
        }

        _checkGetAward = true;
        _checkGetAward = true;
    }

    /// <summary>
    /// Neighbor buttons keyed by level number; the current level itself is never added.
    /// </summary>
    private Dictionary<int, GameObject> _neighborLevels;
    /// <summary>
    /// Inclusive level range of the neighbor window. Loops over it also pass the current level,
    /// which has no entry, hence the ContainsKey checks.
    /// </summary>
    private int _startNeighbor;
    private int _endNeighbor;
    /// <summary>
    /// Tower segment objects placed behind the buttons; UpdateMapFrameworks rebuilds it with one to
    /// three entries.
    /// </summary>
    private List<GameObject> _tower;
    /// <summary>
    /// Holds the displaced objects of the pass and fail animations; SelfClear sets it to null,
    /// which the update and input methods check.
    /// </summary>
    private Porter _porter;

    /// <summary>
    /// Static, so every instance sees the values written by the most recent constructor.
    /// </summary>
    private static int mTowerBottomHeight;
    private static int mTowerTopHeight;
    /// <summary>
    /// The last level is this value plus two; tower pieces switch to the top segment as the window
    /// reaches it.
    /// </summary>
    private static int mMaxInfiniteLevelNum;
    /// <summary>
    /// One tower segment spans four levels: 4 × TOWER_SPACING = 608, matching TOWER_ROW_MOD.
    /// </summary>
    private const int TOWER_MID_HEIGHT = 608;
    private const int TOWER_SPACING = 152;
    private const int TOWER_LEFT = 225;
    private const int TOWER_BOTTOM_HEIGHT_WIDE = 137;
    private const int TOWER_BOTTOM_HEIGHT_STANDARD = 72;
    /// <summary>
    /// Button x positions repeat every four levels, so the buttons zigzag 377, 226, 70, 226 up the
    /// tower.
    /// </summary>
    private readonly int[] TOWER_ROW = new int[] { 377, 226, 70, 226 };
    private const int TOWER_TOP_HEIGHT_WIDE = 32;
    private const int TOWER_TOP_HEIGHT_STANDARD = -32;
    private const int TOWER_ROW_MOD = 4;
    private const float SCALE_BIG = 1f;
    private const float SCALE_SMALL = 0.5f;

    /// <summary>
    /// Localized text ids for the title and body of the rank award dialog.
    /// </summary>
    private const int RANK_DIALOG_TITLE_STRING = 10734;
    private const int RANK_DIALOG_STRING = 10730;

    /// <summary>
    /// Rebuilds the current button, its neighbor buttons and the tower pieces for the current
    /// level. It then starts any pending pass or fail animation.
    /// </summary>
    /// <summary>
    /// A level that is not failed shows its button in the plain look.
    /// </summary>
    private void _SetButtonToNormalStatus()
    {
        ApplyTransparentShader();
    }

    /// <summary>
    /// A failed level dims its button with the grey tint.
    /// </summary>
    private void _SetButtonToFailedStatus()
    {
        ApplyHighlightShader();
    }

    public override void UpdateMapFrameworks()
    {
        InfiniteLevelButton self_ = this;
        int i2_ = 0;
        int i = _levelMeta._GetLevelNum(MapGeneralLogicDataV2._GCId);
        // Normal levels use the even icon cell and failed levels the odd cell next to it, so map
        // icon index 3 gives cell 4 or cell 5.
        if (_levelMeta._IsNormalLevel(MapGeneralLogicDataV2._GCId))
        {
            _ChangeMapIconTexture((self_._GetMapIconIndex(i) - 1) * 2, _buttonView.transform.Find("MapIcons"));
            _SetButtonToNormalStatus();
        }
        else
        {
            _ChangeMapIconTexture((self_._GetMapIconIndex(i) - 1) * 2 + 1, _buttonView.transform.Find("MapIcons"));
            _SetButtonToFailedStatus();
        }

        // With level equal to mid level the offset is zero, so the current button always sits at
        // the top height, in its row's column.
        Vector2 z_ = self_._GetPosition(i, i);
        float t_ = z_.x;
        Vector3 q_ = _buttonView.transform.localPosition;
        q_.x = t_;
        _buttonView.transform.localPosition = q_;

        float p_ = z_.y;
        Vector3 i1_ = _buttonView.transform.localPosition;
        i1_.y = p_;
        _buttonView.transform.localPosition = i1_;

        // Same depth as the neighbor buttons built by _GenerateNeighborLevel.
        float w_ = -1.5f;
        Vector3 k1_ = _buttonView.transform.localPosition;
        k1_.z = w_;
        _buttonView.transform.localPosition = k1_;

        // Only MapFrameworks stays visible on the current button.
        _buttonView.transform.Find("MapFrameworks").localScale = Vector3.one;
        _buttonView.transform.Find("MapFrameworks2").localScale = Vector3.zero;
        _buttonView.transform.Find("MapFrameworks3").localScale = Vector3.zero;

        // Neighbor levels
        for (i2_ = _startNeighbor; i2_ <= _endNeighbor; ++i2_)
        {
            // Old neighbors are destroyed over the previous range before the range is replaced, so
            // none are left behind when the level changes.
            if (_neighborLevels.ContainsKey(i2_))
                Object.Destroy(_neighborLevels[i2_]);
        }

        _neighborLevels = new Dictionary<int, GameObject>();
        // The window usually spans five levels around i and is cut at the ends to stay within 0 to
        // total − 1. With 10 levels, i=0 gives 0..3, i=1 gives 0..4, i=5 gives 3..7, i=8 gives
        // 6..9 and i=9 gives 7..9.
        if (i == 0) // first level
        {
            _startNeighbor = i;
            _endNeighbor = i + 3;
        }
        else if (i == 1) // second level
        {
            _startNeighbor = i - 1;
            _endNeighbor = i + 3;
        }
        else if (i < _levelMeta._GetTotalLevelCount(MapGeneralLogicDataV2._GCId) - 2)
        {
            _startNeighbor = i - 2;
            _endNeighbor = i + 2;
        }
        else if (i == _levelMeta._GetTotalLevelCount(MapGeneralLogicDataV2._GCId) - 2)
        {
            _startNeighbor = i - 2;
            _endNeighbor = i + 1;
        }
        else
        {
            _startNeighbor = i - 2;
            _endNeighbor = i;
        }

        for (i2_ = _startNeighbor; i2_ <= _endNeighbor; ++i2_)
        {
            if (i2_ != i)
                _neighborLevels.Add(i2_, self_._GenerateNeighborLevel(i2_, i));
        }

        // Tower
        for (i2_ = 0; i2_ < _tower.Count; ++i2_)
            Object.Destroy(_tower[i2_]);

        _tower = new List<GameObject>();
        // The lower segment sits at the tower base. It becomes the top piece once the window's
        // first level reaches mMaxInfiniteLevelNum − 1.
        _tower.Add((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InfiniteStage/" +
                ((_startNeighbor >= (mMaxInfiniteLevelNum - 1)) ? "TowerTop" : "TowerMain")) as GameObject));
        Vector2 pos_ = self_._GetTowerBasePosition(i);
        _tower[0].transform.parent = _buttonView.transform.parent;
        float y_3 = pos_.x;
        Vector3 l1_ = _tower[0].transform.position;
        l1_.x = y_3;
        _tower[0].transform.position = l1_;
        float u_ = pos_.y;
        Vector3 h1_ = _tower[0].transform.position;
        h1_.y = u_;
        _tower[0].transform.position = h1_;

        // Beyond mMaxInfiniteLevelNum only the lower segment is built. Otherwise a second segment
        // is stacked one segment height above it, and it is the top piece once the window's last
        // level reaches mMaxInfiniteLevelNum.
        if (i <= mMaxInfiniteLevelNum)
        {
            _tower.Add((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InfiniteStage/" +
                    ((_endNeighbor >= mMaxInfiniteLevelNum) ? "TowerTop" : "TowerMain")) as GameObject));
            _tower[1].transform.parent = _buttonView.transform.parent;
            float v_1 = pos_.x;
            Vector3 k_1 = _tower[1].transform.position;
            k_1.x = v_1;
            _tower[1].transform.position = k_1;
            float r_1 = pos_.y + TOWER_MID_HEIGHT;
            Vector3 j_1 = _tower[1].transform.position;
            j_1.y = r_1;
            _tower[1].transform.position = j_1;

            // At level 0 the base is at the bottom height with no step down, so an extra main
            // segment fills the space below it.
            if (i == 0)
            {
                _tower.Add((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InfiniteStage/TowerMain") as GameObject));
                _tower[2].transform.parent = _buttonView.transform.parent;
                float q1_ = pos_.x;
                Vector3 m_ = _tower[2].transform.position;
                m_.x = q1_;
                _tower[2].transform.position = m_;
                float n_ = pos_.y - TOWER_MID_HEIGHT;
                Vector3 n1_ = _tower[2].transform.position;
                n1_.y = n_;
                _tower[2].transform.position = n1_;
            }
        }

        // Each flag is cleared before its animation starts, so the animation plays only once per
        // setting.
        if (_levelMeta._GetUnlockPassEffect())
        {
            _levelMeta._SetUnlockPassEffect(false);
            PlayNewEffect();
        }

        if (_levelMeta._GetUnlockFailEffect())
        {
            _levelMeta._SetUnlockFailEffect(false);
            AnimateFail();
        }
    }

    /// <summary>
    /// Raises the current button, each neighbor and each tower segment by one level spacing. Each
    /// one is handed to the porter as arriving goods, along with its position before the shift. Two
    /// temporary objects also go to the porter as destroy goods and are not stored here. One is the
    /// button three levels below, which lies outside the window. The other is an extra main segment
    /// one segment height under the base.
    /// </summary>
    public override void PlayNewEffect()
    {
        InfiniteLevelButton self_ = this;
        int i2_;
        int type_ = _levelMeta._GetLevelNum(MapGeneralLogicDataV2._GCId);

        // Captured before the shift; this is the position given to the porter.
        Vector3 pos_ = _buttonView.transform.position;
        GameObject mc_;

        float t_ = _buttonView.transform.position.y + TOWER_SPACING;
        Vector3 b_ = _buttonView.transform.position;
        b_.y = t_;
        _buttonView.transform.position = b_;

        _porter.AddGoods(_buttonView, SCALE_BIG, pos_, Porter.ArriveType);

        for (i2_ = _startNeighbor; i2_ <= _endNeighbor; ++i2_)
        {
            if (_neighborLevels.ContainsKey(i2_))
            {
                pos_ = _neighborLevels[i2_].transform.position;
                float n_ = _neighborLevels[i2_].transform.position.y + TOWER_SPACING;
                Vector3 d_ = _neighborLevels[i2_].transform.position;
                d_.y = n_;
                _neighborLevels[i2_].transform.position = d_;

                _porter.AddGoods(_neighborLevels[i2_], SCALE_BIG, pos_, Porter.ArriveType);
            }
        }
        // A level three below exists only from level 3 upward.
        if (type_ >= 3)
        {
            mc_ = self_._GenerateNeighborLevel(type_ - 3, type_);

            pos_ = mc_.transform.position;
            float z_ = mc_.transform.position.y + TOWER_SPACING;
            Vector3 u_ = mc_.transform.position;
            u_.y = z_;
            mc_.transform.position = u_;

            _porter.AddGoods(mc_, SCALE_BIG, pos_, Porter.DestroyType);
        }

        // Tower

        for (i2_ = 0; i2_ < _tower.Count; ++i2_)
        {
            pos_ = _tower[i2_].transform.position;
            float x_ = _tower[i2_].transform.position.y + TOWER_SPACING;
            Vector3 e_ = _tower[i2_].transform.position;
            e_.y = x_;
            _tower[i2_].transform.position = e_;

            _porter.AddGoods(_tower[i2_], SCALE_BIG, pos_, Porter.ArriveType);
        }

        GameObject tower_ = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset(
                "MenusV2/Map/InfiniteStage/TowerMain") as GameObject);

        Vector2 pos2_ = self_._GetTowerBasePosition(type_);
        float w_ = pos2_.x;
        Vector3 l_ = tower_.transform.position;
        l_.x = w_;
        tower_.transform.position = l_;
        // Placed one segment height under the base, then raised one spacing like every other
        // piece.
        float y_ = pos2_.y - TOWER_MID_HEIGHT;
        Vector3 i_ = tower_.transform.position;
        i_.y = y_;
        tower_.transform.position = i_;

        pos_ = tower_.transform.position;
        float o_ = tower_.transform.position.y + TOWER_SPACING;
        Vector3 f_ = tower_.transform.position;
        f_.y = o_;
        tower_.transform.position = f_;
        _porter.AddGoods(tower_, SCALE_BIG, pos_, Porter.DestroyType);
    }

    /// <summary>
    /// Drops the button, the neighbors and the tower segments by two segment heights (2 × 608 =
    /// 1216) and hands them over with the small scale. It also adds two temporary main segments
    /// above the base as destroy goods. Setting _failEffectShowing lets ProcessInput open the
    /// failure dialog once the porter is empty.
    /// </summary>
    public virtual void AnimateFail()
    {
        InfiniteLevelButton self_ = this;
        int i2_;
        int type_ = _levelMeta._GetLevelNum(MapGeneralLogicDataV2._GCId);

        Vector3 pos_ = _buttonView.transform.position;

        float y_ = _buttonView.transform.position.y - 2 * TOWER_MID_HEIGHT;
        Vector3 t_ = _buttonView.transform.position;
        t_.y = y_;
        _buttonView.transform.position = t_;

        _porter.AddGoods(_buttonView, SCALE_SMALL, pos_, Porter.ArriveType);

        for (i2_ = _startNeighbor; i2_ <= _endNeighbor; ++i2_)
        {
            if (_neighborLevels.ContainsKey(i2_))
            {
                pos_ = _neighborLevels[i2_].transform.position;
                float x_ = _neighborLevels[i2_].transform.position.y - 2 * TOWER_MID_HEIGHT;
                Vector3 v_ = _neighborLevels[i2_].transform.position;
                v_.y = x_;
                _neighborLevels[i2_].transform.position = v_;

                _porter.AddGoods(_neighborLevels[i2_], SCALE_SMALL, pos_, Porter.ArriveType);
            }
        }

        // Tower
        for (i2_ = 0; i2_ < _tower.Count; ++i2_)
        {
            pos_ = _tower[i2_].transform.position;
            float r_ = _tower[i2_].transform.position.y - 2 * TOWER_MID_HEIGHT;
            Vector3 o_ = _tower[i2_].transform.position;
            o_.y = r_;
            _tower[i2_].transform.position = o_;

            _porter.AddGoods(_tower[i2_], SCALE_SMALL, pos_, Porter.ArriveType);
        }

        // Build new top tower
        GameObject tower_ = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset(
                "MenusV2/Map/InfiniteStage/TowerMain") as GameObject);

        Vector2 pos2_ = self_._GetTowerBasePosition(type_);
        float w_ = pos2_.x;
        Vector3 e_ = tower_.transform.position;
        e_.x = w_;
        tower_.transform.position = e_;
        float s_ = pos2_.y + 2 * TOWER_MID_HEIGHT;
        Vector3 c_ = tower_.transform.position;
        c_.y = s_;
        tower_.transform.position = c_;

        pos_ = tower_.transform.position;
        // Zero offset: this segment stays at two segment heights above the base, where it was
        // placed.
        float p_ = tower_.transform.position.y - 0 * TOWER_MID_HEIGHT;
        Vector3 m_ = tower_.transform.position;
        m_.y = p_;
        tower_.transform.position = m_;
        _porter.AddGoods(tower_, SCALE_SMALL, pos_, Porter.DestroyType);


        GameObject add_tower_ = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset(
                "MenusV2/Map/InfiniteStage/TowerMain") as GameObject);

        Vector2 add_pos2_ = self_._GetTowerBasePosition(type_);
        float add_w_ = add_pos2_.x;
        Vector3 add_e_ = add_tower_.transform.position;
        add_e_.x = add_w_;
        add_tower_.transform.position = add_e_;
        float add_s_ = add_pos2_.y + 1 * TOWER_MID_HEIGHT;
        Vector3 add_c_ = add_tower_.transform.position;
        add_c_.y = add_s_;
        add_tower_.transform.position = add_c_;

        pos_ = add_tower_.transform.position;
        // This segment is handed over at one segment height above the base and then moved down
        // onto the base itself.
        float add_p_ = add_tower_.transform.position.y - 1 * TOWER_MID_HEIGHT;
        Vector3 add_m_ = add_tower_.transform.position;
        add_m_.y = add_p_;
        add_tower_.transform.position = add_m_;
        _porter.AddGoods(add_tower_, SCALE_SMALL, pos_, Porter.DestroyType);

        _failEffectShowing = true;
    }

    /// <summary>
    /// The porter is advanced after the base update, and only while it exists, since SelfClear sets
    /// it to null.
    /// </summary>
    public override void UpdateNewEffect()
    {
        base.UpdateNewEffect();
        if (_porter != null)
            _porter.UpdateGoods();
    }

    /// <summary>
    /// A level change is reported only after the porter has no goods left, so running animations
    /// finish before the map moves on.
    /// </summary>
    protected override bool IsLevelChanged()
    {
        return (_porter == null || !(_porter.HasGoods())) && base.IsLevelChanged();
    }

    private bool _failEffectShowing;
    private bool _checkGetAward;

    /// <summary>
    /// An open two-button dialog blocks all input. Once the porter is empty, a pending failure
    /// effect opens the failure dialog. Otherwise, on the first such pass only, rank info is
    /// refreshed and the award dialog may appear. Base input runs only while no object tagged as
    /// the failure dialog exists.
    /// </summary>
    public override void ProcessInput()
    {
        InfiniteLevelButton self_ = this;
        if (GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
            return;

        if (_porter != null && !_porter.HasGoods())
        {
            if (_failEffectShowing)
            {
                // Cleared first so the dialog and the weekly-max reset happen once per failure
                // animation.
                _failEffectShowing = false;

                // The lookup uses the name assigned right after instantiation, so a second failure
                // dialog is not created while one exists.
                if (GameObject.Find("InfiniteLevelFailedDialog") == null)
                {
                    Object dialog_ = Object.Instantiate(AssetBundleDataV2.LoadAsset(
                                "MenusV2/Map/InfiniteStage/InfiniteLevelFailedDialog"));
                    dialog_.name = "InfiniteLevelFailedDialog";
                    ((MonoInfiniteLevelFailedDialog)GameObject.Find(
                                        "InfiniteLevelFailedDialog").GetComponent(typeof(MonoInfiniteLevelFailedDialog))).Init(
                            LevelGeneralLogicV2.GetMovePoints(), null);
                }

                PlayerGeneralLogicV2.ClearWeekMaxInfiniteUpdated();
            }
            else if (_checkGetAward)
            {
                // Cleared before the checks, so the rank refresh and award check run at most once
                // per instance; only the constructor sets it.
                _checkGetAward = false;
                if (GameObject.FindWithTag("MapPageManager"))
                    ((MonoMapPageManager)GameObject.FindWithTag(
                                    "MapPageManager").GetComponent(typeof(MonoMapPageManager))).RefreshInfiniteRankInfo();
                if (self_._CheckReceiveAward())
                    self_._AwardPanel();
            }
        }

        if (GameObject.FindWithTag("InfiniteLevelFailedDialog") != null)
            return;

        base.ProcessInput();
    }

    private void _AwardPanel()
    {
        // Only one single-button dialog at a time; its button calls _AwardDialogCallback.
        if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
        {
            Object dialog_ = Object.Instantiate(AssetBundleDataV2.LoadAsset(
                        "MenusV2/General/GeneralSingleButtonDialog"));
            dialog_.name = "GeneralSingleButtonDialog";
            ((MonoGeneralSingleButtonDialog)GameObject.FindWithTag(
                                "GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(
                    RANK_DIALOG_TITLE_STRING, RANK_DIALOG_STRING, new ButtonCallback(this._AwardDialogCallback));
        }
    }

    private void _AwardDialogCallback()
    {
        // Requests the rank award from the server through the network manager.
        GetInfiniteLevelRankAwardWritePacket packet_ = new GetInfiniteLevelRankAwardWritePacket();
        bool r = MonoNetworkManagerV2.GetInstance().SendPack(packet_);
    }

    private bool _CheckReceiveAward()
    {
        // An award already taken means no new offer.
        if (PlayerGeneralLogicV2.HasGotRankAward())
            return false;

        List<RankItem> fs_ = FriendRankDataLogic.GetRanks();

        // True only when the rank list holds at least FriendSlotsPerPage entries and the player's
        // rank is no greater than FriendListTabCount.
        return fs_.Count >= FriendGeneralLogicDataV2.FriendSlotsPerPage ?
                (FriendRankDataLogic.GetPlayerRank() <= FriendGeneralLogicDataV2.FriendListTabCount) : false;
    }

    /// <summary>
    /// Builds one neighbor button under the current button's parent, always with the normal icon
    /// cell and its own level number in the title. It is placed relative to mid_level: with mid
    /// level 5, level 3 lands 2 × 152 = 304 below the top height, in column TOWER_ROW[3] = 226.
    /// </summary>
    GameObject _GenerateNeighborLevel(int level, int mid_level)
    {
        InfiniteLevelButton self_ = this;
        GameObject button_ = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapLevelButton") as GameObject) as GameObject;
        button_.transform.parent = _buttonView.transform.parent;
        button_.transform.Find("MapFrameworks2").localScale = Vector3.zero;
        button_.transform.Find("MapFrameworks3").localScale = Vector3.zero;

        _ChangeMapIconTexture((self_._GetMapIconIndex(level) - 1) * 2, button_.transform.Find("MapIcons"));
        SetLevelTitle(level, button_.transform);

        Vector2 p_ = self_._GetPosition(level, mid_level);
        float i_ = p_.x;
        Vector3 d_ = button_.transform.localPosition;

        d_.x = i_;
        button_.transform.localPosition = d_;
        float g_ = p_.y;
        Vector3 u_ = button_.transform.localPosition;
        u_.y = g_;
        button_.transform.localPosition = u_;
        float o_ = -1.5f;
        Vector3 l_ = button_.transform.localPosition;
        l_.z = o_;
        button_.transform.localPosition = l_;
        return button_;
    }

    public virtual void SetLevelTitle(int level, Transform button)
    {
        // Splits this button's localized level name on spaces and keeps only the last word.
        string[] words_ = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(_levelMeta._GetLevelName())).Split(new char[]
        {
            " "[0]
        });

        string word_ = words_[words_.Length - 1];
        System.Text.RegularExpressions.Regex rgx_ = new System.Text.RegularExpressions.Regex("#1");
        // #1 becomes the one-based level number, so level 4 shows 5.
        if (rgx_.IsMatch(word_))
            word_ = rgx_.Replace(word_, string.Empty + (level + 1));
        // The same text is written twice: orange for the title and grey medium for the backing
        // text.
        CommonMenuUIData.SetTextWithFont(button.Find("TitleText"), word_, CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextWithFont(button.Find("TitleTextBk"), word_, CommonMenuUIData.ColorGrayMedium, true);
    }

    /// <summary>
    /// Keeps a static cache of icon sheet materials keyed by sheet number and loads each sheet the
    /// first time it is needed. Key 0 is seeded from the mesh's current material. The cell index is
    /// split into a sheet and a cell within that sheet: with, say, 16 icons per sheet, index 37
    /// gives sheet 2, cell 5. The mesh UVs are then set for that cell using the texture's size.
    /// </summary>
    public virtual void _ChangeMapIconTexture(int index, Transform mapIconMesh)
    {
        if (!LevelButtonV2.MapIconMaterials.ContainsKey(0))
            LevelButtonV2.MapIconMaterials.Add(0, mapIconMesh.renderer.material);

        int i_ = index / LevelButtonV2.MapIconsPerSheet;
        if (i_ >= 0)
        {
            if (!LevelButtonV2.MapIconMaterials.ContainsKey(i_))
                LevelButtonV2.MapIconMaterials.Add(i_, AssetBundleDataV2.LoadAsset("MenusV2/Map/MapIcons/MapIcons" + i_) as Material);
            index -= i_ * LevelButtonV2.MapIconsPerSheet;
        }

        mapIconMesh.renderer.material = LevelButtonV2.MapIconMaterials[i_];

        int v_ = mapIconMesh.renderer.material.mainTexture.width;
        int u_ = mapIconMesh.renderer.material.mainTexture.height;
        ((MeshFilter)mapIconMesh.GetComponent(typeof(MeshFilter))).mesh.uv = MapGeneralLogicDataV2.GetIconUVs(index, v_, u_);
    }

    /// <summary>
    /// Returns the entry paired with the first boundary above the level, or the last entry when the
    /// level is past every boundary.
    /// </summary>
    private int _GetMapIconIndex(int level)
    {
        int i_ = 0;
        for (i_ = 0; i_ < MapGeneralLogicDataV2._MapLevelBoundary.Length; ++i_)
        {
            if (level < MapGeneralLogicDataV2._MapLevelBoundary[i_])
                return MapGeneralLogicDataV2._MapNeighborIndex[i_];
        }
        return MapGeneralLogicDataV2._MapNeighborIndex[MapGeneralLogicDataV2._MapNeighborIndex.Length - 1];
    }

    /// <summary>
    /// x follows the four-column zigzag, and y is the top height plus 152 for each level above
    /// mid_level. The last level (mMaxInfiniteLevelNum + 2) goes in column 1 and sits 30 higher.
    /// </summary>
    private Vector2 _GetPosition(int level, int mid_level)
    {
        Vector2 f_ = new Vector2();

        if (level == mMaxInfiniteLevelNum + 2)
        {
            f_.x = TOWER_ROW[1];
            f_.y = mTowerTopHeight + (level - mid_level) * TOWER_SPACING + 30;
        }
        else
        {
            f_.x = TOWER_ROW[level % TOWER_ROW_MOD];
            f_.y = mTowerTopHeight + (level - mid_level) * TOWER_SPACING;
        }

        return f_;
    }

    /// <summary>
    /// Level 0 sits at the bottom height. Above it the base drops 152 per level and jumps back 608
    /// every fourth level, so the segments tile as the level rises. With the standard bottom of 72,
    /// level 1 gives −80, level 4 gives −536 and level 5 gives −80 again.
    /// </summary>
    private Vector2 _GetTowerBasePosition(int level)
    {
        Vector2 p_ = new Vector2();
        p_.x = TOWER_LEFT;
        if (level == 0)
            p_.y = mTowerBottomHeight;
        else
            p_.y = mTowerBottomHeight - ((level - 1) % TOWER_ROW_MOD + 1) * TOWER_SPACING;
        return p_;
    }

    /// <summary>
    /// Destroys the button, the neighbors in the current range and the tower pieces. It then
    /// finishes all porter goods before dropping the porter, which later update and input calls
    /// check for null.
    /// </summary>
    public override void SelfClear()
    {
        int i2_;

        if (_buttonView)
            Object.Destroy(_buttonView);

        for (i2_ = _startNeighbor; i2_ <= _endNeighbor; ++i2_)
            if (_neighborLevels != null)
                if (_neighborLevels.ContainsKey(i2_))
                    Object.Destroy(_neighborLevels[i2_]);

        if (_tower != null)
        {
            for (i2_ = 0; i2_ < _tower.Count; ++i2_)
                Object.Destroy(_tower[i2_]);
        }

        if (_porter != null)
        {
            _porter.FinishAllGoods();
            _porter = null;
        }
    }
}
