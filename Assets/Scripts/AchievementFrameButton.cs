/*
 * Builds and drives one row in the achievement list. The constructor instantiates a frame prefab,
 * fills in its title, description and icon, and reads the progress bar's geometry from the prefab.
 * It then calls UpdateDisplay and registers the frame for input. UpdateDisplay reads the item's
 * status and shows one of three layouts by scaling child objects to zero or to a visible size:
 * rewards with a progress bar, rewards with a claim button, or a finished flag. The claim button
 * exists only in the second layout, and ProcessInput forwards input to it only while it is set.
 * Its callback sends an award request for the item's id.
 */
using System;

using Combat;

using UnityEngine;

using Object = UnityEngine.Object;

[Serializable]
public class AchievementFrameButton : SimpleRectButtonBase, IPlayerRef
{
	/// <summary>
	/// Full X scale of the bar's middle piece, read from the prefab; progress scales it down by the
	/// ratio.
	/// </summary>
	private float _expBarFullScale = default(float);

	/// <summary>
	/// These two values bound where the bar's right cap can sit: the minimum is the middle piece's
	/// X and the maximum is the cap's X in the prefab.
	/// </summary>
	private float _expBarRightPositionMax = default(float);

	private float _expBarRightPositionMin = default(float);

	private int _achieveID = 0;

	private AchievementItem _achievementItem = default(AchievementItem);

	private GameObject _frameView = default(GameObject);

	private GeneralShortFunctionButton _getButton = default(GeneralShortFunctionButton);

	/// <summary>
	/// Width and inner height go to the base constructor; FrameHeight is what GetId returns.
	/// </summary>
	private static int FrameWidth = 861;

	private static int FrameInnerHeight = 112;

	private static int FrameHeight = 150;

	private static float FrameDepth = -6f;

	private static int ClaimableTextId = 10290;

	private static int FinishedTextId = 10289;
	/// <summary>
	/// Builds the row of one achievement: its name and description, then the rewards, bar and
	/// button that follow its status.
	/// </summary>
	public AchievementFrameButton(AchievementItem achievementItem) : base(null, null, FrameWidth, FrameInnerHeight)
	{
		_achievementItem = achievementItem;
		_achieveID = achievementItem.GetId();
		// The view is named with the achievement id as text (see GetName).
		_frameView = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Task/AchievementFrame")) as GameObject;
		_frameView.name = GetName();
		// Only Z changes, to FrameDepth; X and Y keep the prefab's values.
		_frameView.transform.position = new Vector3(_frameView.transform.position.x, _frameView.transform.position.y, FrameDepth);
		// The prefab holds the bar full: its middle at full scale and its right cap at the far end.
		_expBarFullScale = _frameView.transform.Find("ProgressBar/InnerMiddle").localScale.x;
		_expBarRightPositionMax = _frameView.transform.Find("ProgressBar/InnerRight").localPosition.x;
		_expBarRightPositionMin = _frameView.transform.Find("ProgressBar/InnerMiddle").localPosition.x;
		CommonMenuUIData.SetTextById(_frameView.transform.Find("TitleText"), achievementItem.GetNameTextId(), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextById(_frameView.transform.Find("DespText"), achievementItem.GetDespTextId(), CommonMenuUIData.ColorGrayMedium, true);
		SetIconUv(achievementItem.GetIconId());
		UpdateDisplay();
		SetButtons(_frameView.transform, _frameView.transform);
	}

	public virtual void UpdateDisplay()
	{
		// Each status shows its own set of children; a value that matches none of the three
		// constants leaves the view as it was.
		int num = _achievementItem.GetStatus();
		if (num == AchievementGeneralLogicData.LoadedCount)
		{
			// A zero reward hides its icon and text entirely; a nonzero one sets the icon to 0.65
			// and the text to 8 and writes the amount.
			if (_achievementItem.GetHardCoin() == 0)
			{
				_frameView.transform.Find("HardCoinIcon").localScale = Vector3.zero;
				_frameView.transform.Find("HardCoinText").localScale = Vector3.zero;
			}
			else
			{
				_frameView.transform.Find("HardCoinIcon").localScale = Vector3.one * 0.65f;
				_frameView.transform.Find("HardCoinText").localScale = Vector3.one * 8f;
				CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("HardCoinText"), Convert.ToString(string.Empty) + Convert.ToString(_achievementItem.GetHardCoin()), CommonMenuUIData.ColorSkyBlue, true);
			}
			if (_achievementItem.GetSoftCoin() == 0)
			{
				_frameView.transform.Find("SoftCoinIcon").localScale = Vector3.zero;
				_frameView.transform.Find("SoftCoinText").localScale = Vector3.zero;
			}
			else
			{
				_frameView.transform.Find("SoftCoinIcon").localScale = Vector3.one * 0.65f;
				_frameView.transform.Find("SoftCoinText").localScale = Vector3.one * 8f;
				CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("SoftCoinText"), Convert.ToString(string.Empty) + Convert.ToString(_achievementItem.GetSoftCoin()), CommonMenuUIData.ColorOrange, true);
			}
			// No claim button in this state, so ProcessInput skips it and the button child is
			// hidden.
			_getButton = null;
			_frameView.transform.Find("GetButton").localScale = Vector3.zero;
			// The cap moves linearly from min to max by the progress ratio: with min 0, max 200
			// and ratio 0.25 it sits at 50, and the middle's X scale becomes a quarter of its full
			// scale a few lines below.
			float num2 = _expBarRightPositionMin + ((_expBarRightPositionMax - _expBarRightPositionMin) * _achievementItem.GetProgressRatio());
			Vector3 localPosition = _frameView.transform.Find("ProgressBar/InnerRight").localPosition;
			localPosition.x = num2;
			_frameView.transform.Find("ProgressBar/InnerRight").localPosition = localPosition;
			float num3 = _expBarFullScale * _achievementItem.GetProgressRatio();
			Vector3 localScale = _frameView.transform.Find("ProgressBar/InnerMiddle").localScale;
			localScale.x = num3;
			_frameView.transform.Find("ProgressBar/InnerMiddle").localScale = localScale;
			_frameView.transform.Find("FinishedFlag").localScale = Vector3.zero;
			_frameView.transform.Find("FinishedText").localScale = Vector3.zero;
		}
		else if (num == AchievementGeneralLogicData.AchievementId1)
		{
			if (_achievementItem.GetHardCoin() == 0)
			{
				_frameView.transform.Find("HardCoinIcon").localScale = Vector3.zero;
				_frameView.transform.Find("HardCoinText").localScale = Vector3.zero;
			}
			else
			{
				_frameView.transform.Find("HardCoinIcon").localScale = Vector3.one * 0.65f;
				_frameView.transform.Find("HardCoinText").localScale = Vector3.one * 8f;
				CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("HardCoinText"), Convert.ToString(string.Empty) + Convert.ToString(_achievementItem.GetHardCoin()), CommonMenuUIData.ColorSkyBlue, true);
			}
			if (_achievementItem.GetSoftCoin() == 0)
			{
				_frameView.transform.Find("SoftCoinIcon").localScale = Vector3.zero;
				_frameView.transform.Find("SoftCoinText").localScale = Vector3.zero;
			}
			else
			{
				_frameView.transform.Find("SoftCoinIcon").localScale = Vector3.one * 0.65f;
				_frameView.transform.Find("SoftCoinText").localScale = Vector3.one * 8f;
				CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("SoftCoinText"), Convert.ToString(string.Empty) + Convert.ToString(_achievementItem.GetSoftCoin()), CommonMenuUIData.ColorOrange, true);
			}
			// A new button is built each time this branch runs; its callback is RequestGetReward.
			_getButton = new GeneralShortFunctionButton(_frameView.transform.Find("GetButton"), (Boo.Lang.ICallable)new CompilerGenerated.ButtonCallback(RequestGetReward));
			_frameView.transform.Find("GetButton").localScale = Vector3.one;
			CommonMenuUIData.SetTextById(_frameView.transform.Find("GetButton/ButtonText"), CommonMenuUIData.TextId10006, CommonMenuUIData.ColorWhite, true);
			// The bar is hidden while the reward is claimable, and the status text shows
			// ClaimableTextId instead.
			_frameView.transform.Find("ProgressBar").localScale = Vector3.zero;
			_frameView.transform.Find("FinishedFlag").localScale = Vector3.zero;
			_frameView.transform.Find("FinishedText").localScale = Vector3.one * 6.5f;
			CommonMenuUIData.SetTextById(_frameView.transform.Find("FinishedText"), ClaimableTextId, CommonMenuUIData.ColorOrange, true);
		}
		else if (num == AchievementGeneralLogicData.AchievementId2)
		{
			// Finished: both reward rows, the button and the bar are hidden, and the flag and the
			// FinishedTextId text are shown.
			_frameView.transform.Find("HardCoinIcon").localScale = Vector3.zero;
			_frameView.transform.Find("HardCoinText").localScale = Vector3.zero;
			_frameView.transform.Find("SoftCoinIcon").localScale = Vector3.zero;
			_frameView.transform.Find("SoftCoinText").localScale = Vector3.zero;
			_getButton = null;
			_frameView.transform.Find("GetButton").localScale = Vector3.zero;
			_frameView.transform.Find("ProgressBar").localScale = Vector3.zero;
			_frameView.transform.Find("FinishedFlag").localScale = Vector3.one;
			_frameView.transform.Find("FinishedText").localScale = Vector3.one * 6.5f;
			CommonMenuUIData.SetTextById(_frameView.transform.Find("FinishedText"), FinishedTextId, CommonMenuUIData.ColorOrange, true);
		}
	}

	public virtual void SetIconUv(int a)
	{
		// The Icon mesh's UVs are replaced with ones from AchievementGeneralLogicData.GetIconUvs,
		// given the icon number and the size of the Icon's texture.
		int width = ((Component)_frameView.transform.Find("Icon")).renderer.material.mainTexture.width;
		int height = ((Component)_frameView.transform.Find("Icon")).renderer.material.mainTexture.height;
		((Component)_frameView.transform.Find("Icon")).GetComponent<MeshFilter>().mesh.uv = AchievementGeneralLogicData.GetIconUvs(a, width, height);
	}

	public override void OnClick()
	{
	}

	public override void PlayClickSound()
	{
		// The sound plays only when an object tagged MainMenuTab exists; the tag is looked up a
		// second time to reach its audio manager.
		if ((bool)GameObject.FindWithTag("MainMenuTab"))
		{
			GameObject.FindWithTag("MainMenuTab").GetComponent<MonoMainMenuTab>().GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}

	public override void ProcessInput()
	{
		// Base input is handled first, then the claim button when one exists.
		base.ProcessInput();
		if (_getButton != null)
		{
			_getButton.ProcessInput();
		}
	}

	public virtual void DestroyFrame()
	{
		// Destroys the instantiated view only; this object keeps its references.
		Object.Destroy(_frameView);
	}

	public virtual int GetAchieveId()
	{
		return _achieveID;
	}

	public virtual Transform GetTransform()
	{
		return _frameView.transform;
	}

	public virtual int GetId()
	{
		// Returns the fixed FrameHeight (150), not the achievement id; GetAchieveId returns the
		// id.
		return FrameHeight;
	}

	protected override void ShowPressedVisual()
	{
	}

	protected override void ShowReleasedVisual()
	{
	}

	public virtual string GetName()
	{
		// The id followed by an empty string, so id 42 gives "42"; the page manager builds the
		// same text from the id when checking for existing frames.
		return Convert.ToString(_achieveID) + Convert.ToString(string.Empty);
	}

	public virtual void RequestGetReward()
	{
		// Only sends the request; the view changes when UpdateDisplay is called again.
		RequestStatusManager.SendAchievementAward(_achievementItem.GetId());
	}

	public virtual AchievementItem GetAchievementItem()
	{
		return _achievementItem;
	}
}
