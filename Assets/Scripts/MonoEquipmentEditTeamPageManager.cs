using System;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// The team page: the eight pieces the player wears (costume, three weapons, three gloves and
/// the role). Tapping one picks it as the piece to change and opens the equipment box (the role
/// box for the role) to choose its replacement. Changes are sent to the server once, when the
/// equipment pages are left.
/// </summary>
[Serializable]
public class MonoEquipmentEditTeamPageManager : MonoBehaviour
{
	[NonSerialized]
	public static int FROM_TOP_TO_EDIT_TEAM = 1;

	[NonSerialized]
	public static int FROM_LEVEL_DETAIL_TO_EDIT_TEAM = 2;

	[NonSerialized]
	public static int FROM_INSIDE_PANEL_TO_EDIT_TEAM = 3;

	/// <summary>
	/// Set whenever the worn equipment changes, cleared when the change is sent.
	/// </summary>
	[NonSerialized]
	public static bool EQUIPMENT_HAVE_CHANGED = false;

	[NonSerialized]
	private static EquipmentMetaBase _equipmentToChange;

	private BackButton _backButton;

	private List<EquipmentFrame> _slotFrames;

	public static EquipmentMetaBase GetEquipmentToChange()
	{
		return _equipmentToChange;
	}

	public static void SendEquipmentChangePacketIfNeeded()
	{
		if (EQUIPMENT_HAVE_CHANGED)
		{
			PlayerGeneralLogicV2.SendEquipmentChangePacket();
			EQUIPMENT_HAVE_CHANGED = false;
		}
	}

	public virtual void Awake()
	{
		GameObject backButton = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton"));
		backButton.transform.parent = transform;
		_backButton = new BackButton(backButton.transform, new ButtonCallback(Destroy));
		_slotFrames = new List<EquipmentFrame>();
	}

	/// <summary>
	/// scanior tells which page opened the team page; every one of them shows the same team.
	/// </summary>
	public virtual void Init(int scanior)
	{
		int[] suit = PlayerGeneralLogicV2.GetCurrentSuitUids();
		for (int i = 0; i < suit.Length; i++)
		{
			// Each slot's card asks to change that slot.
			int slot = i;
			_slotFrames.Add(new EquipmentFrame(new ButtonCallback(delegate { ChangeSlot(slot); }), suit[i], transform.Find("Slot" + i).gameObject));
		}
	}

	private void ChangeSlot(int slot)
	{
		// The last slot is the role: the role box chooses it and its back comes here again.
		if (slot == PlayerGeneralLogicDataV2.EquipmentNum - 1)
		{
			Destroy();
			if (GameObject.FindWithTag("RoleBoxPageManager") == null)
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/RoleBoxPageManager")).name = "RoleBoxPageManager";
			((MonoRoleBoxPageManager)GameObject.FindWithTag("RoleBoxPageManager").GetComponent(typeof(MonoRoleBoxPageManager))).Init(MonoRoleBoxPageManager.FROM_EDIT_EQUIP);
			return;
		}
		_equipmentToChange = EquipmentGeneralLogic.FindById(PlayerGeneralLogicV2.GetCurrentSuitUids()[slot]);
		if (_equipmentToChange == null)
			return;
		Destroy();
		if (GameObject.FindWithTag("EquipmentBoxPageManager") == null)
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
		((MonoEquipmentBoxPageManager)GameObject.FindWithTag("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_EQUIP);
	}

	public virtual void Update()
	{
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null)
			return;
		_backButton.ProcessInput();
		for (int i = 0; i < _slotFrames.Count; i++)
			_slotFrames[i].ProcessInput();
	}

	public virtual void Destroy()
	{
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(gameObject);
	}
}
