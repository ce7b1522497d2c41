/*
 * Dialog listing world boss rank rewards. Awake sets the title, description and OK labels, wires
 * the OK button to Destroy, then fills the reward table. Update forwards input to that button only
 * while no connection, error or quit confirmation dialog is open.
 */
using System;
using Boo.Lang;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class MonoWorldBossRankRewardDialog : MonoDialogBase {
    private GeneralLongFunctionButton _backButton;

    public static int HEADER_TEXT_ID = 10823;
    public static int TOP_TEXT_ID = 10840;
    public static int DESP_TEXT_ID = 10851;

    public MonoWorldBossRankRewardDialog() {
    }

    public override void Awake() {
        MonoWorldBossRankRewardDialog self = this;
        base.Awake();

        CommonMenuUIData.SetTextById(transform.Find("TitleText"), 
            HEADER_TEXT_ID, CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(transform.Find("DespText"), 
            DESP_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);

        _backButton = 
            new GeneralLongFunctionButton(transform.Find("OkButton"), new ButtonCallback(Destroy));
        CommonMenuUIData.SetTextById(transform.Find("OkButton/ButtonText"), 
            CommonMenuUIData.TextId10012, CommonMenuUIData.ColorWhite, true);
        
        self.InitContentPanel();
    }

    #region Update
    public override void Update()
    {
        // base.Update runs even when a blocking dialog is open; only the OK button's input is
        // suppressed.
        base.Update();

        if(GameObject.FindWithTag("ConnectionDialog") != null ||
            GameObject.FindWithTag("ErrorDialog") != null ||
            GameObject.FindWithTag("QuitConfirmDialog") != null) 
        {
            return;
        }

        if (_backButton != null) _backButton.ProcessInput();
    }
    #endregion

    /// <summary>
    /// Chooses the reward column: the rank id of the last boss item when there is one and
    /// IsExtraOrNull holds, otherwise the group found from the player's level.
    /// </summary>
    private void InitContentPanel() {
        int rankId;

        //now when click reward, is displaying the rankId of last time
        //so no difference
        BossItem io = WorldBossGeneralLogic.GetLastBossItem();
        if (io != null && io.IsExtraOrNull())
        {
            rankId=io.GetRankId();
        }
        else
        {
            rankId=WorldBossGeneralLogicData.FindGroupIndex(PlayerGeneralLogicV2.GetExpLevel());
        } 
        
        Transform coinIcons=transform.Find("RankListPanel/CoinIcons");
        Transform coinTexts=transform.Find("RankListPanel/CoinTexts");
        Transform levelTexts=transform.Find("RankListPanel/LevelTexts");

        int index=0;
        // Rows 1 to RankCount each get a level label, with #1 replaced by that rank's maximum
        // percent, and a coin amount from RankRewardTable[row][rankId]. The rankId chosen above
        // selects the column.
        for (index = 0; index < WorldBossGeneralLogicData.RankCount; index++) {
            Transform item=levelTexts.Find((index + 1).ToString());
            CommonMenuUIData.SetTextWithFont(item, LocalizationGeneralLogicData.GetText(TOP_TEXT_ID).Replace("#1", WorldBossGeneralLogicData.RankMaxPercent[index].ToString()), CommonMenuUIData.ColorGrayMedium, true);
            
            item=coinTexts.Find((index + 1).ToString());
            CommonMenuUIData.SetTextWithFont(item, string.Format("x{0}",WorldBossGeneralLogicData.RankRewardTable[index][rankId]), CommonMenuUIData.ColorGrayMedium, false);
        }
        // The panel has ten numbered rows, and this loop continues from where the first stopped,
        // hiding the rest by zero scale. Example: with RankCount 6, rows 7 to 10 are hidden.
        for (; index < 10; index++) {
            coinIcons.Find((index + 1).ToString()).localScale = Vector3.zero;
            coinTexts.Find((index + 1).ToString()).localScale = Vector3.zero;
            levelTexts.Find((index + 1).ToString()).localScale = Vector3.zero;
        }
    }
}
