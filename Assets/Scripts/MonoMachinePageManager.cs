/*
 * Runs the egg machine page. Awake builds the top backdrop, character art, two arrow buttons and
 * one text object per equipment pack key; Init creates the machine frame, the Porter that animates
 * slides and the swipe gesture. Arrow presses and swipes step a static machine type that wraps
 * over four values, slide the old frame out to be destroyed and slide a newly built frame in from
 * the opposite side. Update pauses everything while a blocking dialog is open, and it ignores
 * frame ticks and arrow input while a slide is moving. Init must run before the first Update,
 * which calls the Porter without a null check.
 */
using System;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MonoMachinePageManager : MonoBehaviour
{
	/// <summary>
	/// This is the number of machine types cycled through. Init sets it to 4, matching the four
	/// type constants 0 to 3.
	/// </summary>
	private int _typeCount;

	private MachineFrame _machineFrame;

	private MachineArrowButton _leftArrow;

	private MachineArrowButton _rightArrow;

	private List<GameObject> _barrageTexts;

	private Porter _porter;

	private Gesture _gesture;

	/// <summary>
	/// This field has no initializer, so the low type is 0. The four constants must stay within
	/// 0..3 because switching wraps modulo _typeCount.
	/// </summary>
	[NonSerialized]
	public static int LOW_MACHINE_TYPE;

	[NonSerialized]
	public static int MID_MACHINE_TYPE = 1;

	[NonSerialized]
	public static int HIGH_MACHINE_TYPE = 2;

	[NonSerialized]
	public static int VIP_MACHINE_TYPE = 3;

	/// <summary>
	/// The field is static, so the selected machine survives when this page is destroyed and
	/// recreated; it starts at the mid type.
	/// </summary>
	[NonSerialized]
	private static int currentMachineType = MID_MACHINE_TYPE;

	/// <summary>
	/// A frame travels this many horizontal units in one slide, which lasts SLIDE_DURATION.
	/// </summary>
	[NonSerialized]
	private static int SLIDE_DISTANCE = 1000;

	[NonSerialized]
	private static float SLIDE_DURATION = 0.5f;

	[NonSerialized]
	private static bool switching;

	public virtual void Awake()
	{
		GameObject topBG = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/MachineTopBG") as GameObject);
		// On the standard aspect category, the top backdrop is stretched vertically to 1.3.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			Vector3 topScale = topBG.transform.localScale;
			topScale.y = 1.3f;
			topBG.transform.localScale = topScale;
		}
		topBG.transform.parent = transform;
		GameObject girl = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/MachineGirl") as GameObject);
		((Renderer)((Component)girl.transform).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		Vector3 girlPosition = girl.transform.position;
		// The character art is anchored from the bottom-right corner; on a 720 by 1280 screen it
		// lands at x = 220, y = -420.
		girlPosition.x = (float)(GlobalVars.GetScreenWidthForAspect() / 2 - 140);
		girlPosition.y = (float)(-GlobalVars.GetScreenHeightForAspect() / 2 + 220);
		girl.transform.position = girlPosition;
		girl.transform.parent = transform;
		GameObject leftArrow = null;
		leftArrow = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/ArrowButton") as GameObject);
		((Renderer)((Component)leftArrow.transform.Find("ButtonDown")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		((Renderer)((Component)leftArrow.transform.Find("ButtonUp")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		Vector3 leftPosition = leftArrow.transform.position;
		// The arrows sit 60 units in from each side edge at y = -70, so x is -300 and 300 on a
		// screen 720 wide.
		leftPosition.x = (float)(-GlobalVars.GetScreenWidthForAspect() / 2 + 60);
		leftPosition.y = (float)(-70);
		leftArrow.transform.position = leftPosition;
		leftArrow.transform.parent = transform;
		leftArrow.name = "LeftArrow";
		_leftArrow = new MachineArrowButton(new ButtonCallback(LeftButtonCallBack), leftArrow.transform);
		_leftArrow.Activate();
		GameObject rightArrow = null;
		rightArrow = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/ArrowButton") as GameObject);
		((Renderer)((Component)rightArrow.transform.Find("ButtonDown")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		((Renderer)((Component)rightArrow.transform.Find("ButtonUp")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		Vector3 rightPosition = rightArrow.transform.position;
		rightPosition.x = (float)(GlobalVars.GetScreenWidthForAspect() / 2 - 60);
		rightPosition.y = (float)(-70);
		rightArrow.transform.position = rightPosition;
		rightArrow.transform.parent = transform;
		rightArrow.name = "RightArrow";
		_rightArrow = new MachineArrowButton(new ButtonCallback(RightButtonCallBack), rightArrow.transform);
		_rightArrow.Activate();
		_barrageTexts = new List<GameObject>();
		// One text object is made per pack key, showing the key in orange over a black copy. These
		// objects are not parented to this page, so Destroy removes them one by one.
		List<string> boxs = EquipmentGeneralLogic.GetPackKeys();
		for (int i = 0; i < boxs.Count; i++)
		{
			GameObject text = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/BarrageText") as GameObject);
			text.name = "BarrageText";
			CommonMenuUIData.SetTextWithFont(text.transform.Find("Text"), boxs[i], CommonMenuUIData.ColorOrange, true);
			CommonMenuUIData.SetTextWithFont(text.transform.Find("BkText"), boxs[i], CommonMenuUIData.ColorBlack, true);
			_barrageTexts.Add(text);
		}
	}

	public virtual void Init()
	{
		_typeCount = 4;
		CreateMachineFrame();
		_porter = new Porter();
		_gesture = new Gesture();
		// Swipes reuse the arrow handlers, so they hit the same HasGoods guard that drops a switch
		// while a slide is running.
		_gesture.SetSwipeCallBacks((float)Gesture.DefaultSwipeDistance, (Boo.Lang.ICallable)new ButtonCallback(GestureRightCallBack), (Boo.Lang.ICallable)new ButtonCallback(GestureLeftCallBack));
	}

	private void CreateMachineFrame()
	{
		// Only the low, mid and high backdrops get the shared material; the VIP backdrop keeps the
		// prefab's material.
		GameObject machineFrame = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachineFrame") as GameObject);
		((Renderer)((Component)machineFrame.transform.Find("HighMachineBG")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		((Renderer)((Component)machineFrame.transform.Find("LowMachineBG")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		((Renderer)((Component)machineFrame.transform.Find("MidMachineBG")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		// Exactly one backdrop stays visible: the three that don't match the current type are
		// scaled to zero, and the frame is named after the type. Any other type value throws.
		int machineType = currentMachineType;
		if (machineType == LOW_MACHINE_TYPE)
		{
			_machineFrame = new MachineFrame(machineFrame, MachineFrame.LowMachineType);
			machineFrame.transform.Find("VipMachineBG").localScale = Vector3.zero;
			machineFrame.transform.Find("MidMachineBG").localScale = Vector3.zero;
			machineFrame.transform.Find("HighMachineBG").localScale = Vector3.zero;
			machineFrame.name = "LowEggMachineFrame";
		}
		else if (machineType == MID_MACHINE_TYPE)
		{
			_machineFrame = new MachineFrame(machineFrame, MachineFrame.MidMachineType);
			machineFrame.transform.Find("VipMachineBG").localScale = Vector3.zero;
			machineFrame.transform.Find("LowMachineBG").localScale = Vector3.zero;
			machineFrame.transform.Find("HighMachineBG").localScale = Vector3.zero;
			machineFrame.name = "MidEggMachineFrame";
		}
		else if (machineType == HIGH_MACHINE_TYPE)
		{
			_machineFrame = new MachineFrame(machineFrame, MachineFrame.HighMachineType);
			machineFrame.transform.Find("VipMachineBG").localScale = Vector3.zero;
			machineFrame.transform.Find("LowMachineBG").localScale = Vector3.zero;
			machineFrame.transform.Find("MidMachineBG").localScale = Vector3.zero;
			machineFrame.name = "HighEggMachineFrame";
		}
		else if (machineType == VIP_MACHINE_TYPE)
		{
			_machineFrame = new MachineFrame(machineFrame, MachineFrame.VipMachineType);
			machineFrame.transform.Find("LowMachineBG").localScale = Vector3.zero;
			machineFrame.transform.Find("MidMachineBG").localScale = Vector3.zero;
			machineFrame.transform.Find("HighMachineBG").localScale = Vector3.zero;
			machineFrame.name = "VipEggMachineFrame";
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	public virtual void Update()
	{
		// While any of these five dialogs is open, the whole page freezes, including slide
		// animation, swipe detection and arrow input.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("MachineDialog") != null || GameObject.FindWithTag("EquipmentBoxFullDialog") != null)
		{
			return;
		}
		// The Porter advances slides before input is read, so a slide that finishes this frame
		// frees input in the same frame.
		_porter.UpdateGoods();
		if (_gesture != null)
		{
			// Swipes are detected even during a slide, but the callbacks refuse to start a new
			// slide until the Porter is empty.
			_gesture.DetectSwipe();
		}
		// Frame ticks and arrow input run only when no slide is in progress.
		if (!_porter.HasGoods())
		{
			if (_machineFrame != null)
			{
				_machineFrame.Tick();
			}
			if (_leftArrow != null)
			{
				_leftArrow.ProcessInput();
			}
			if (_rightArrow != null)
			{
				_rightArrow.ProcessInput();
			}
		}
	}

	private void GestureRightCallBack()
	{
		RightButtonCallBack();
	}

	private void GestureLeftCallBack()
	{
		LeftButtonCallBack();
	}

	public virtual void OnDrawGizmos()
	{
		if (_machineFrame != null)
		{
			_machineFrame.DrawBoundsGizmo();
		}
	}

	public virtual void Destroy()
	{
		// Object.Destroy takes effect at the end of the frame, so the rest of this method still
		// runs. The arrows, backdrop and character art are children of this object and are removed
		// with it.
		Object.Destroy(gameObject);
		if (_machineFrame != null)
		{
			_machineFrame.DestroyFrame();
		}
		if (_porter != null)
		{
			_porter.FinishAllGoods();
			_porter = null;
		}
		// The barrage texts were created without a parent, so each one is destroyed here.
		for (int i = 0; i < _barrageTexts.Count; i++)
		{
			Object.Destroy(_barrageTexts[i]);
		}
	}

	public virtual void LeftButtonCallBack()
	{
		if (!_porter.HasGoods())
		{
			// On a left press, the old frame slides 1000 units right and is queued with
			// DestroyType. The type steps back with wrap-around, so 0 (low) becomes (0 + 4 - 1) %
			// 4 = 3 (VIP).
			_porter.AddGoods(_machineFrame.GetFrameTransform().gameObject, SLIDE_DURATION, _machineFrame.GetFrameTransform().position + new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0), Porter.DestroyType);
			currentMachineType = (currentMachineType + _typeCount - 1) % _typeCount;
			CreateMachineFrame();
			// The new frame is built at the prefab position and shifted 1000 units left. It is
			// then queued with ArriveType to slide back to where it was built, entering from the
			// left.
			_machineFrame.GetFrameTransform().position = _machineFrame.GetFrameTransform().position - new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0);
			_porter.AddGoods(_machineFrame.GetFrameTransform().gameObject, SLIDE_DURATION, _machineFrame.GetFrameTransform().position + new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0), Porter.ArriveType);
		}
	}

	public virtual void RightButtonCallBack()
	{
		if (!_porter.HasGoods())
		{
			// A right press mirrors the left: the old frame leaves leftwards and the type
			// advances, so 3 becomes (3 + 1) % 4 = 0.
			_porter.AddGoods(_machineFrame.GetFrameTransform().gameObject, SLIDE_DURATION, _machineFrame.GetFrameTransform().position - new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0), Porter.DestroyType);
			currentMachineType = (currentMachineType + 1) % _typeCount;
			CreateMachineFrame();
			// The new frame starts 1000 units right of its built position and slides back into
			// place from the right.
			_machineFrame.GetFrameTransform().position = _machineFrame.GetFrameTransform().position + new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0);
			_porter.AddGoods(_machineFrame.GetFrameTransform().gameObject, SLIDE_DURATION, _machineFrame.GetFrameTransform().position - new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0), Porter.ArriveType);
		}
	}

	public virtual void BackCallBack()
	{
		// Going back only tears this page down and opens no other page.
		Destroy();
	}
}
