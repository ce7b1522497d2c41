/*
 * A PvP entry on the map, drawn from the shared map icon sheets. The constructor picks a lit or
 * unlit icon frame. A tap on a lit button passes its button type to the callback; a tap on an
 * unlit button of type 2 opens a single-button dialog, and type 1 does nothing. Press and release
 * visuals are left empty.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using ICallable = Boo.Lang.ICallable;
using Object = UnityEngine.Object;

[Serializable]
public class PvPLevelButton : SpecialLevelButtonBase
{
	[NonSerialized]
	protected static int ButtonWidth = 120;
	[NonSerialized]
	protected static int ButtonHeight = 120;

	[NonSerialized]
	public static int ButtonTypeNormal = 1;
	[NonSerialized]
	public static int ButtonTypeFail = 2;

	[NonSerialized]
	private static int FAILED_TIP_TEXT_ID = 10711;
	[NonSerialized]
	private static int FAILED_INFO_TEXT_ID = 10712;
	[NonSerialized]
	private static int FAILED_CLOSE_TEXT_ID = 10713;

	protected GameObject _buttonView;
	protected ICallable _callBack;

	private int _buttonType;
	private int _iconID;

	private bool _isLightUp;

	/// <summary>
	/// The PvP stage button on buttonView: iconID picks its map icon, buttonType is handed to
	/// callBack when the lit button is tapped.
	/// </summary>
	public PvPLevelButton(GameObject buttonView, ICallable callBack, int buttonType, int iconID, bool isLightUp) : base(buttonView.transform, buttonView.transform.Find("MapIcons"), ButtonWidth, ButtonHeight)
	{
		_buttonView = buttonView;
		_callBack = callBack;
		_buttonType = buttonType;
		_iconID = iconID;
		SetLightUp(isLightUp);
	}

	private void SetLightUp(bool a)
	{
		_isLightUp = a;

		// Each icon ID owns two adjacent frames, unlit and then lit; icon 3 uses frame 4 unlit and
		// frame 5 lit.
		if(_isLightUp)
			SetIconFrame((_iconID - 1) * 2 + 1);
		else
			SetIconFrame((_iconID - 1) * 2);
	}

	public override void Activate()
	{
		_isActive = true;
	}

	public override void Deactivate()
	{
		_isActive = false;

		ShowReleasedVisual();

		// Clearing _isDown drops any press in progress once the button is deactivated.
		_isDown = false;
	}

	private void ShowFailDialog()
	{
		switch(_buttonType)
		{
			case 1:
			break;

			case 2:
			// A dialog is created only if none with this tag exists. Either way, the one found by
			// tag is then initialized with text 10470, the close text and no callback.
			if(GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
			{
				GameObject newDialog = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as GameObject);
				newDialog.name = "FailDialog";
			}
			((MonoGeneralSingleButtonDialog)GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(10470, FAILED_CLOSE_TEXT_ID, null);
			break;
		}
	}

	public virtual void SetIconFrame(int a)
	{
		// Splits the frame number into a sheet index and a position within that sheet. Each
		// sheet's material is loaded once and kept in the LevelButtonV2.MapIconMaterials cache
		// shared with other map buttons.
		int materialID = a / LevelButtonV2.MapIconsPerSheet;
		if(materialID >= 0)
		{
			if(!LevelButtonV2.MapIconMaterials.ContainsKey(materialID))
				LevelButtonV2.MapIconMaterials.Add(materialID, AssetBundleDataV2.LoadAsset(RuntimeServices.op_Addition("MenusV2/Map/MapIcons/MapIcons", materialID)) as Material);
			_buttonView.transform.Find("MapIcons").renderer.material = LevelButtonV2.MapIconMaterials[materialID];
			a = a - materialID * LevelButtonV2.MapIconsPerSheet;
		}

		// The UVs come from the in-sheet position and the size of the texture now on MapIcons.
		int mapIconsWidth = _buttonView.transform.Find("MapIcons").renderer.material.mainTexture.width;
		int mapIconsHeight = _buttonView.transform.Find("MapIcons").renderer.material.mainTexture.height;
		((MeshFilter)_buttonView.transform.Find("MapIcons").GetComponent(typeof(MeshFilter))).mesh.uv = MapGeneralLogicDataV2.GetIconUVs(a, mapIconsWidth, mapIconsHeight);
	}

	public override void ProcessInput()
	{
		base.ProcessInput();
	}

	public override void OnClick()
	{
		if(_isLightUp)
		{
			if(!object.ReferenceEquals(_callBack, null))
			{
				_callBack.Call(new object[]{_buttonType});
			}
		}
		else
			ShowFailDialog();
	}

	public override void PlayClickSound()
	{
		// The click sound plays only for buttons with a callback, and only when a MainMenuTab
		// object exists.
		if(!object.ReferenceEquals(_callBack, null))
			if(GameObject.FindWithTag("MainMenuTab"))
				((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
	}

	public override void Release()
	{
		// Unity's null check skips a view that has already been destroyed.
		if(_buttonView)
			Object.Destroy(_buttonView);
	}

	protected override void ShowPressedVisual()
	{
	}

	protected override void ShowReleasedVisual()
	{
	}

	public virtual Transform GetTransform()
	{
		return _buttonView.transform;
	}
}
