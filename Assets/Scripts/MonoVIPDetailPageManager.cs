using System;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// The page of the VIP levels: one level at a time with the experience it needs and the bonuses it
/// gives, paged with the arrow buttons. It starts at the player's level, or at the level a
/// calling page asks for.
/// </summary>
[Serializable]
public class MonoVIPDetailPageManager : MonoBehaviour
{
	[NonSerialized]
	private static int TITLE_TEXT_ID = 10978;

	[NonSerialized]
	private static int EXP_TEXT_ID = 10979;

	[NonSerialized]
	private static int AWARD_TITLE_TEXT_ID = 10741;

	[NonSerialized]
	private static int AWARD_DESC_TEXT_ID = 10742;

	private BackButton _backButton;

	private GeneralShortFunctionButton _prevButton;

	private GeneralShortFunctionButton _nextButton;

	private int _scanior;

	private int _shownLevel;

	public virtual void Awake()
	{
		GameObject backButton = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton"));
		backButton.transform.parent = transform;
		_backButton = new BackButton(backButton.transform, new ButtonCallback(Destroy));
		_prevButton = new GeneralShortFunctionButton(transform.Find("PrevButton"), new ButtonCallback(ShowPreviousLevel));
		_nextButton = new GeneralShortFunctionButton(transform.Find("NextButton"), new ButtonCallback(ShowNextLevel));
	}

	public virtual void Init(int scanior)
	{
		Init(scanior, VIPGeneralLogic.GetCurrentDisplayLevel());
	}

	/// <summary>
	/// scanior tells which page opened this one; level is the VIP level shown first.
	/// </summary>
	public virtual void Init(int scanior, int level)
	{
		_scanior = scanior;
		ShowLevel(level);
	}

	private void ShowLevel(int level)
	{
		_shownLevel = Mathf.Clamp(level, 1, Mathf.Max(1, VIPGeneralLogicData.LevelCount));
		CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"), LocalizationGeneralLogicData.GetText(TITLE_TEXT_ID) + _shownLevel, CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(transform.Find("ExpText"), LocalizationGeneralLogicData.GetText(EXP_TEXT_ID) + VIPGeneralLogicData.LevelExpCost[_shownLevel], CommonMenuUIData.ColorGrayMedium, true);
		// One line per bonus the level gives, in bonus order, with the level's values.
		string bonusText = string.Empty;
		for (int bonusType = 1; bonusType <= VIPGeneralLogicData.BonusTypeCount; bonusType++)
		{
			if (VIPGeneralLogic.HasBonus(bonusType, _shownLevel))
				bonusText += VIPGeneralLogicData.BuildBonusDescription(bonusType, _shownLevel) + "\n";
		}
		CommonMenuUIData.SetTextWithFont(transform.Find("BonusText"), bonusText, CommonMenuUIData.ColorGrayMedium, true);
		transform.Find("PrevButton").localScale = _shownLevel > 1 ? Vector3.one : Vector3.zero;
		transform.Find("NextButton").localScale = _shownLevel < VIPGeneralLogicData.LevelCount ? Vector3.one : Vector3.zero;
	}

	public virtual void ShowPreviousLevel()
	{
		if (_shownLevel > 1)
			ShowLevel(_shownLevel - 1);
	}

	public virtual void ShowNextLevel()
	{
		if (_shownLevel < VIPGeneralLogicData.LevelCount)
			ShowLevel(_shownLevel + 1);
	}

	/// <summary>
	/// Tells the player that the award of VIP level level has arrived, and shows that level.
	/// </summary>
	public virtual void ShowGetAward(int level)
	{
		ShowLevel(level);
		if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "VIPAwardDialog";
			((MonoGeneralSingleButtonDialog)GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(AWARD_TITLE_TEXT_ID, AWARD_DESC_TEXT_ID, null);
		}
	}

	public virtual void Update()
	{
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null)
			return;
		_backButton.ProcessInput();
		if (_shownLevel > 1)
			_prevButton.ProcessInput();
		if (_shownLevel < VIPGeneralLogicData.LevelCount)
			_nextButton.ProcessInput();
	}

	public virtual void Destroy()
	{
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(gameObject);
	}
}
