/*
 * Plays a story sequence as a dialog at the bottom of the screen. Each step shows a text and, for
 * positive role IDs, a character figure, and a touch moves on until the role list runs out. Init
 * sets up for the map (scanior 1, forcing GeneralFG visible) or a level (scanior 2, suspending the
 * level and stopping the player), and hides the dialog at zero scale for a short delay. Update
 * counts down that delay, shows the first step, then advances on touches spaced by a cooldown.
 * After the last step, Destroy undoes Init's setup and the optional callback is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using ICallable = Boo.Lang.ICallable;
using Object = UnityEngine.Object;

[Serializable]
public class MonoStoryDialog : MonoBehaviour
{
	[NonSerialized]
	public static int STORY_IN_MAP = 1;
	[NonSerialized]
	public static int STORY_IN_LEVEL = 2;

	[NonSerialized]
	private static int BOTTOM_OFFSET = 170;

	//private
	//from
	private int _scanior;

	private List<int> _roleIDList;
	private List<string> _textIDList;

	public virtual void Awake()
	{
		// Places the dialog BOTTOM_OFFSET units above the bottom edge, halving the height in
		// integer arithmetic; a height of 960 gives -480 + 170 = -310.
		int newY = -GlobalVars.GetScreenHeightForAspect()/2 + BOTTOM_OFFSET;
		Vector3 newPos = transform.position;
		newPos.y = newY;
		transform.position = newPos;
		float newZ = -0.2f;
		newPos = transform.position;
		newPos.z = newZ;
		transform.position = newPos;
	}

	/// <summary>
	/// Indexes both _roleIDList and _textIDList, so the text list must be at least as long as the
	/// role list.
	/// </summary>
	private int _step;

	private ICallable _callBack;

	private BaseFigure _figure;

	[NonSerialized]
	private static float TOUCH_CD = 0.5f;
	/// <summary>
	/// Counts down only while the dialog is visible. A touch is taken only when it has reached
	/// zero, and it then resets to TOUCH_CD, so a held finger advances at most every 0.5 seconds.
	/// </summary>
	private float _touchCD;

	private int _changeBgmID;

	[NonSerialized]
	private static float BEFORE_SHOW_TIME_IN_MAP = 0.00001f;
	[NonSerialized]
	private static float BEFORE_SHOW_TIME_IN_LEVEL = 1.0f;
	private float _beforeShowTimeLeft;

	/// <summary>
	/// True when GeneralFG was already hidden (x scale zero) before Init enlarged it, so Destroy
	/// re-hides it only in that case.
	/// </summary>
	private bool _needHideGeneralFG;

	public virtual void Init(List<int> roleIDList, List<string> textIDList, int scanior, ICallable callBack)
	{
		_scanior = scanior;

		_roleIDList = roleIDList;
		_textIDList = textIDList;

		_callBack = callBack;

		switch(_scanior)
		{
			case 1:
			if(GameObject.Find("GeneralFG"))
			{
				_needHideGeneralFG = GameObject.Find("GeneralFG").transform.localScale.x == 0;
				GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
			}
			_beforeShowTimeLeft = BEFORE_SHOW_TIME_IN_MAP;
			transform.localScale = Vector3.zero;
			break;

			case 2:
			MonoBasicLevel.levelManager.SuspendState();
			MonoBasicLevel.levelManager.GetPlayer().StopAction();
			_beforeShowTimeLeft = BEFORE_SHOW_TIME_IN_LEVEL;
			transform.localScale = Vector3.zero;
			break;

			default:
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		_touchCD = TOUCH_CD;
	}

	public virtual void Update()
	{
		// Nothing runs before Init supplies the lists, or while a blocking dialog or the level end
		// page exists; the show delay and the touch cooldown pause as well.
		if(_roleIDList == null || _textIDList == null
		|| GameObject.FindWithTag("ConnectionDialog") != null
		|| GameObject.FindWithTag("ErrorDialog") != null
		|| GameObject.FindWithTag("ExceptionAlertDialog") != null
		|| GameObject.FindWithTag("QuitConfirmDialog") != null
		|| GameObject.FindWithTag("LevelEndPageManager") != null)
			return;

		if(_beforeShowTimeLeft > 0)
		{
			_beforeShowTimeLeft -= Time.deltaTime;
			if(_beforeShowTimeLeft <= 0)
			{
				transform.localScale = Vector3.one;
				_beforeShowTimeLeft = 0;
				// _step is still 0 here, so the first entry appears when the delay ends.
				SetStory(_step);
			}
		}

		if(_beforeShowTimeLeft <= 0)
		{
			_touchCD -= Time.deltaTime;
			bool doTouch = false;
			if(Input.touchCount != 0 && _touchCD <= 0)
			{
				doTouch = true;
				_touchCD = TOUCH_CD;
			}

			if(doTouch)
			{
				TutorialManager.EnableClipIfStepTriggered();

				if(_scanior == STORY_IN_MAP)
				{
					if(GameObject.FindWithTag("MainMenuTab"))
						((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
				}
				else if(_scanior == STORY_IN_LEVEL)
					MonoBasicLevel.levelManager.GetAudioManager().PlaySound(AudioData.ReservedIdB);
				else
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

				//go on
				_step++;
				// Destroy resumes the level or restores GeneralFG before the callback runs, so the
				// callback sees the state from before the dialog.
				if(_step >= _roleIDList.Count)
				{
					Destroy();

					if(!object.ReferenceEquals(_callBack, null))
					{
						_callBack.Call(new object[0]);
					}
				}
				else
					SetStory(_step);
			}
		}
	}

	public virtual void SetStory(int step)
	{
		if(_figure != null)
		{
			_figure.DestroyView();
			_figure = null;
		}

		StoryFigureSettingItem setting = StoryGeneralLogic.GetStoryFigureSetting(_roleIDList[_step]);

		// A missing setting is logged, and the step then shows no figure and leaves the previous
		// text in place.
		if(object.ReferenceEquals(setting, null))
		{
			SuperDebug.LogError(0, string.Format("can't find figure setting item, id is {0}", _roleIDList[_step]));
		}
		else
		{
			int screenState = GlobalVars.GetAspectCategory();

			// Role IDs of zero or below show text only. Positive ones load the figure image named
			// in the setting, place it at the position for the current aspect category, and set z
			// to -0.3.
			if(_roleIDList[_step] > 0)
			{
				_figure = new BaseFigure(RuntimeServices.op_Addition("MenusV2/Map/Figure/", setting._pngName));
				float newX = setting.GetFigurePosition(screenState).x;
				Vector3 newPos = _figure.GetTransform().position;
				newPos.x = newX;
				_figure.GetTransform().position = newPos;
				float newY = setting.GetFigurePosition(screenState).y;
				newPos = _figure.GetTransform().position;
				newPos.y = newY;
				_figure.GetTransform().position = newPos;
				float newZ = -0.3f;
				newPos = _figure.GetTransform().position;
				newPos.z = newZ;
				_figure.GetTransform().position = newPos;
			}

			// The text ID string goes through ParseTextId, and the text is placed by local
			// position, unlike the figure, which uses world position.
			CommonMenuUIData.SetTextById(transform.Find("Text"), LocalizationGeneralLogicData.ParseTextId(_textIDList[_step]), CommonMenuUIData.ColorGrayMedium, true);
			float textX = setting.GetTextPosition(screenState).x;
			Vector3 newLocalPos = transform.Find("Text").localPosition;
			newLocalPos.x = textX;
			transform.Find("Text").localPosition = newLocalPos;
			float textY = setting.GetTextPosition(screenState).y;
			newLocalPos = transform.Find("Text").localPosition;
			newLocalPos.y = textY;
			transform.Find("Text").localPosition = newLocalPos;
		}
	}

	/// <summary>
	/// Mirrors Init's scanior branch. Map mode re-hides GeneralFG only if it was hidden before, and
	/// level mode resumes the level suspended in Init; the figure is released in both cases.
	/// </summary>
	public virtual void Destroy()
	{
		switch(_scanior)
		{
			case 1:
			if(_needHideGeneralFG)
				if(GameObject.Find("GeneralFG"))
					GameObject.Find("GeneralFG").transform.localScale = Vector3.zero;
			break;

			case 2:
			MonoBasicLevel.levelManager.ResumeState();
			break;

			default:
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		if(_figure != null)
		{
			_figure.DestroyView();
			_figure = null;
		}

		Object.Destroy(gameObject);
	}
}
