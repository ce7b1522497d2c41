/*
 * Shows the inside-world top point value in an NGUI panel, with a detail popup that opens and
 * closes through scale tweens. Start wires the show and back buttons through UIEventListener and
 * fills the labels from localization. It also writes the current stage as the number, hides the
 * detail by zeroing its scale, and picks the point panel's position by screen category.
 * IsShowDetailPanel treats any nonzero scale as shown, so it follows the tweens rather than the
 * last button pressed.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoInsideWorldTopPointPanel : MonoBehaviour
{
	public Transform _panelPoint;

	public GameObject _panelDetail;

	public GameObject _buttonDetailBack;

	public GameObject _buttonDetailShow;

	public UILabel _labelTopPoint;

	public UILabel _labelTopPointNum;

	public UILabel _labelDetailTitle;

	public UIMultiLineLabel _labelDetailContent;

	public UILabel _labelDetailBack;

	/// <summary>
	/// The 0.3-second constructor value is only a default; a value serialized in the scene or
	/// prefab replaces it.
	/// </summary>
	public float _tweenDuration;

	/// <summary>
	/// Candidate local positions for _panelPoint. Start chooses one by screen category, with
	/// _iphonePos as the fallback for categories other than standard and ultra-wide.
	/// </summary>
	public Vector3 _ipadPos;

	public Vector3 _iphonePos;

	public Vector3 _iphone5Pos;

	[NonSerialized]
	private static int TOP_POINT_TEXT_ID = 10938;

	[NonSerialized]
	private static int DETAIL_TITLE_TEXT_ID = 10939;

	[NonSerialized]
	private static int DETAIL_CONTENT_TEXT_ID = 10940;

	[NonSerialized]
	private static int BACK_TEXT_ID = 10012;

	public MonoInsideWorldTopPointPanel()
	{
		_tweenDuration = 0.3f;
	}

	public virtual void Start()
	{
		CompilerGenerated.ButtonCallback callback = new CompilerGenerated.ButtonCallback(ShowDetailPanel);
		// The Boo-style callbacks are adapted to the NGUI onClick delegate, which replaces any
		// handler already assigned.
		UIEventListener.Get(_buttonDetailShow).onClick = CompilerGenerated.CallbackAdapter.Adapt(callback);
		CompilerGenerated.ButtonCallback callback2 = new CompilerGenerated.ButtonCallback(HideDetailPanel);
		UIEventListener.Get(_buttonDetailBack).onClick = CompilerGenerated.CallbackAdapter.Adapt(callback2);
		_labelTopPoint.text = LocalizationGeneralLogicData.GetText(TOP_POINT_TEXT_ID);
		_labelDetailTitle.text = LocalizationGeneralLogicData.GetText(DETAIL_TITLE_TEXT_ID);
		_labelDetailContent._text = LocalizationGeneralLogicData.GetColoredText(DETAIL_CONTENT_TEXT_ID);
		_labelDetailBack.text = LocalizationGeneralLogicData.GetText(BACK_TEXT_ID);
		string text = _labelTopPointNum.text;
		object currentStage = InsideWorldGeneralLogic.GetCurrentStage();
		// Adding the stage object to an empty string through the Boo runtime turns it into text
		// for the label.
		string text2 = (_labelTopPointNum.text = (text = RuntimeServices.op_Addition(string.Empty, currentStage)));
		UILabel labelTopPointNum = _labelTopPointNum;
		Color color = CommonMenuUIData.ColorOrange;
		((UIWidget)labelTopPointNum).color = color;
		// A zero scale hides the detail popup and makes IsShowDetailPanel return false until it is
		// opened.
		_panelDetail.transform.localScale = Vector3.zero;
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_panelPoint.localPosition = _ipadPos;
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			_panelPoint.localPosition = _iphone5Pos;
		}
		else
		{
			_panelPoint.localPosition = _iphonePos;
		}
	}

	public virtual void ShowDetailPanel()
	{
		GameObject gameObject = _panelDetail;
		float tweenDuration = _tweenDuration;
		// Begin is given zero as its target, then from and to are overwritten with 0 and 1 so the
		// popup grows. Resetting the scale to zero makes it start from the from value.
		TweenScale tweenScale = TweenScale.Begin(gameObject, tweenDuration, Vector3.zero);
		TweenScale obj = tweenScale;
		obj.from = Vector3.zero;
		TweenScale obj2 = tweenScale;
		obj2.to = Vector3.one;
		_panelDetail.transform.localScale = Vector3.zero;
	}

	public virtual void HideDetailPanel()
	{
		GameObject gameObject = _panelDetail;
		float tweenDuration = _tweenDuration;
		// The mirror of ShowDetailPanel: the scale starts at one and shrinks to zero, so
		// IsShowDetailPanel stays true until the tween ends.
		TweenScale tweenScale = TweenScale.Begin(gameObject, tweenDuration, Vector3.zero);
		TweenScale obj = tweenScale;
		obj.from = Vector3.one;
		TweenScale obj2 = tweenScale;
		obj2.to = Vector3.zero;
		_panelDetail.transform.localScale = Vector3.one;
	}

	public virtual bool IsShowDetailPanel()
	{
		return _panelDetail.transform.localScale != Vector3.zero;
	}

	public virtual void Destroy()
	{
		// Destroys the whole panel object; Unity completes the removal at the end of the frame.
		UnityEngine.Object.Destroy(gameObject);
	}
}
