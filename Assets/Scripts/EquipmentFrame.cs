using System;
using System.Collections.Generic;
using Boo.Lang;
using Combat;
using UnityEngine;

/// <summary>
/// The card of one equipment in the equipment pages: icon, level and star, with marks for chosen,
/// unavailable, new, worn and unknown. In a scroller the card borrows a pooled view only while it
/// is on screen (CreateItem and SetParent); other pages build its view once the same way. A tap
/// runs the callback with the card's id (a card that cannot be chosen, only where it has a view
/// callback; a greyed card, never); a long press runs the view callback with the equipment's meta
/// id, level and unique id.
/// </summary>
[Serializable]
public class EquipmentFrame : SimpleRectButtonBase, IUnitHost
{
	[NonSerialized]
	public static int IconsPerAtlas = 100;

	/// <summary>
	/// The loaded icon atlases by number, shared by every equipment icon.
	/// </summary>
	[NonSerialized]
	public static Dictionary<int, Material> IconMaterials = new Dictionary<int, Material>();

	/// <summary>
	/// Metas of equipment shown by meta id, by meta id, level and star; emptied when the
	/// equipment data is reloaded.
	/// </summary>
	[NonSerialized]
	public static Dictionary<string, EquipmentMetaBase> EqInfoDict = new Dictionary<string, EquipmentMetaBase>();

	[NonSerialized]
	private static int FrameSize = 140;

	[NonSerialized]
	public static int RowHeight = 170;

	[NonSerialized]
	private static int LevelTextId = 10024;

	private ICallable _callBack;

	private ICallable _viewCallBack;

	private int _callBackValue;

	private EquipmentMetaBase _equipBase;

	private EquipmentMetaBase _ownedEquip;

	private int _equipmentID;

	private Transform _view;

	private Vector3 _position;

	private bool _selectable;

	private bool _onIcon;

	private bool _offIcon;

	private bool _newIcon;

	private bool _characterDisplay;

	private bool _hiddenInHandbook;

	private bool _levelHidden;

	private bool _forChangeEquip;

	/// <summary>
	/// The card of the player's equipment with unique id uid; an id of 0 or less is an empty
	/// slot. view is the object to draw on, or null to build one later.
	/// </summary>
	public EquipmentFrame(ICallable callBack, int uid, GameObject view) : base(null, null, FrameSize, FrameSize)
	{
		_ownedEquip = uid > 0 ? EquipmentGeneralLogic.FindById(uid) : null;
		Setup(callBack, uid, _ownedEquip, view);
	}

	/// <summary>
	/// The card of equipment metaId at level and star, as the handbook, a recipe or a reward shows
	/// it; metaId 0 is an empty slot.
	/// </summary>
	public EquipmentFrame(ICallable callBack, int metaId, int level, int star, bool showLevel, GameObject view) : base(null, null, FrameSize, FrameSize)
	{
		_ownedEquip = null;
		_levelHidden = !showLevel;
		Setup(callBack, metaId, metaId != 0 ? GetMeta(metaId, level, star) : null, view);
	}

	/// <summary>
	/// The card of a friend's equipment in slot; the callback gets the slot.
	/// </summary>
	public EquipmentFrame(ICallable callBack, int slot, int metaId, int level, int star, GameObject view) : base(null, null, FrameSize, FrameSize)
	{
		_ownedEquip = null;
		Setup(callBack, slot, metaId != 0 ? GetMeta(metaId, level, star) : null, view);
	}

	private static EquipmentMetaBase GetMeta(int metaId, int level, int star)
	{
		string key = metaId + "_" + level + "_" + star;
		EquipmentMetaBase meta;
		if (!EqInfoDict.TryGetValue(key, out meta))
		{
			meta = new EquipmentMetaBase(metaId, level, star);
			EqInfoDict.Add(key, meta);
		}
		return meta;
	}

	private void Setup(ICallable callBack, int callBackValue, EquipmentMetaBase equipBase, GameObject view)
	{
		_callBack = callBack;
		_callBackValue = callBackValue;
		_equipBase = equipBase;
		_equipmentID = equipBase != null ? equipBase.GetMetaId() : 0;
		_selectable = true;
		_newIcon = equipBase != null && equipBase.IsNew();
		_characterDisplay = _ownedEquip != null && PlayerGeneralLogicV2.IsEquipmentInUse(_ownedEquip.GetUid());
		_position = Vector3.zero;
		if (view != null)
			SetParent(view.transform);
	}

	public virtual EquipmentMetaBase GetEquipmentData()
	{
		return _ownedEquip;
	}

	public virtual EquipmentMetaBase GetMetaData()
	{
		return _equipBase;
	}

	public virtual int GetEquipmentID()
	{
		return _equipmentID;
	}

	/// <summary>
	/// A long press then views the equipment.
	/// </summary>
	public virtual void SetSelectCallBack(ICallable viewCallBack)
	{
		_viewCallBack = viewCallBack;
		SetLongPressCallback(viewCallBack);
	}

	/// <summary>
	/// A tap then runs the callback only where a view callback is also set (the sell and
	/// material picks).
	/// </summary>
	public virtual void NotSelectable()
	{
		_selectable = false;
	}

	public override void OnClick()
	{
		if ((_selectable || _viewCallBack != null) && !_offIcon && _callBack != null)
		{
			_callBack.Call(new object[] { _callBackValue });
		}
	}

	protected override void OnLongPress()
	{
		if (_viewCallBack != null && _equipBase != null)
		{
			_viewCallBack.Call(new object[] { _equipBase.GetMetaId(), _equipBase.GetEffectiveLevel(), _ownedEquip != null ? _ownedEquip.GetUid() : 0 });
		}
	}

	public virtual void GetOnIcon()
	{
		_onIcon = true;
		RefreshMarks();
	}

	public virtual void SetNotOn()
	{
		_onIcon = false;
		RefreshMarks();
	}

	public virtual void GetOffIcon()
	{
		_offIcon = true;
		RefreshMarks();
	}

	public virtual void RemoveOffIcon()
	{
		_offIcon = false;
		RefreshMarks();
	}

	public virtual void RemoveNewIcon()
	{
		_newIcon = false;
		RefreshMarks();
	}

	public virtual void RemoveCharacterDisplay()
	{
		_characterDisplay = false;
		RefreshMarks();
	}

	/// <summary>
	/// Shows the card as not yet owned: the icon as a dark outline.
	/// </summary>
	public virtual void HideInHandbook()
	{
		_hiddenInHandbook = true;
		RefreshMarks();
	}

	public virtual void HideLevelText()
	{
		_levelHidden = true;
		RefreshMarks();
	}

	/// <summary>
	/// The empty card that opens the change of equipment.
	/// </summary>
	public virtual void SetForChangeEquip()
	{
		_forChangeEquip = true;
		RefreshMarks();
	}

	/// <summary>
	/// The rows of a scroller of cards are this far apart.
	/// </summary>
	public virtual int GetOffsetY()
	{
		return RowHeight;
	}

	public virtual string GetName()
	{
		return string.Empty + _callBackValue;
	}

	public virtual int GetId()
	{
		return RowHeight;
	}

	/// <summary>
	/// True when the card keeps its own view, so a scroller does not pool it.
	/// </summary>
	public virtual bool IsLoaded()
	{
		return false;
	}

	public virtual GameObject CreateItem()
	{
		return (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentFrame"));
	}

	/// <summary>
	/// Draws the card on view and takes input there; null lets the view go.
	/// </summary>
	public virtual void SetParent(Transform view)
	{
		_view = view;
		if (view == null)
		{
			SetButtons(null, null);
			return;
		}
		DrawCard();
		SetButtons(view.Find("ButtonUp"), view.Find("ButtonDown"));
	}

	public virtual Transform GetTransform()
	{
		return _view;
	}

	public virtual void SetPosition(Vector3 position)
	{
		_position = position;
	}

	public virtual Vector3 GetPosition()
	{
		return _position;
	}

	public virtual void Destroy()
	{
		if (_view != null)
			UnityEngine.Object.Destroy(_view.gameObject);
	}

	private void DrawCard()
	{
		if (_equipBase == null)
		{
			_view.Find("Icon").localScale = Vector3.zero;
			_view.Find("LevelText").localScale = Vector3.zero;
			_view.Find("StarText").localScale = Vector3.zero;
			RefreshMarks();
			return;
		}
		_view.Find("Icon").localScale = Vector3.one;
		int iconIndex = _equipBase.GetTertiaryStat();
		// Icons are 1-based and split across atlases of IconsPerAtlas; atlas 0 has no number.
		int atlas = (iconIndex - 1) / IconsPerAtlas;
		if (atlas >= 0)
		{
			if (!IconMaterials.ContainsKey(atlas))
				IconMaterials.Add(atlas, AssetBundleDataV2.LoadAsset("MenusV2/Equipment/AllEquipmentIcons/AllEquipmentIcons" + (atlas > 0 ? atlas.ToString() : string.Empty)) as Material);
			_view.Find("Icon").renderer.material = IconMaterials[atlas];
			iconIndex -= atlas * IconsPerAtlas;
		}
		int width = _view.Find("Icon").renderer.material.mainTexture.width;
		int height = _view.Find("Icon").renderer.material.mainTexture.height;
		((MeshFilter)_view.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = EquipmentGeneralLogicData.GetIconUvs(iconIndex, width, height);
		CommonMenuUIData.SetTextWithFont(_view.Find("LevelText"), LocalizationGeneralLogicData.GetText(LevelTextId) + _equipBase.GetEffectiveLevel(), CommonMenuUIData.ColorGrayMedium, false);
		CommonMenuUIData.SetTextWithFont(_view.Find("StarText"), _equipBase.GetStar() > 0 ? "+" + _equipBase.GetStar() : string.Empty, CommonMenuUIData.ColorAmber, false);
		RefreshMarks();
	}

	private void RefreshMarks()
	{
		if (_view == null)
			return;
		_view.Find("OnMark").localScale = _onIcon ? Vector3.one : Vector3.zero;
		_view.Find("OffMark").localScale = _offIcon ? Vector3.one : Vector3.zero;
		_view.Find("NewMark").localScale = _newIcon ? Vector3.one : Vector3.zero;
		_view.Find("CharacterMark").localScale = _characterDisplay ? Vector3.one : Vector3.zero;
		_view.Find("UnknownMask").localScale = _hiddenInHandbook ? Vector3.one : Vector3.zero;
		_view.Find("ChangeMark").localScale = _forChangeEquip ? Vector3.one : Vector3.zero;
		if (_levelHidden)
			_view.Find("LevelText").localScale = Vector3.zero;
	}

	protected override void ShowPressedVisual()
	{
		if (_view != null)
			_view.localScale = Vector3.one * 0.95f;
	}

	protected override void ShowReleasedVisual()
	{
		if (_view != null)
			_view.localScale = Vector3.one;
	}
}
