using System;
using UnityEngine;

/// <summary>
/// The player's figure in the menus: the role's picture with the pictures of its three weapons
/// beside it, gently bobbing while shown.
/// </summary>
[Serializable]
public class PlayerFigureV2
{
	[NonSerialized]
	private static float BobHeight = 6f;

	[NonSerialized]
	private static float BobPeriod = 2f;

	[NonSerialized]
	private static Vector3[] WeaponOffsets = new Vector3[] { new Vector3(-120f, -60f, -1f), new Vector3(0f, -110f, -1f), new Vector3(120f, -60f, -1f) };

	private GameObject _root;

	private BaseFigure _body;

	private BaseFigure[] _weapons;

	private float _bodyY;

	/// <summary>
	/// roleId picks the role's picture; weaponIds are the three weapons, 0 or less for an empty
	/// slot. The role's picture already wears its costume, so costumeId changes nothing here.
	/// </summary>
	public PlayerFigureV2(int roleId, int[] weaponIds, int costumeId)
	{
		_root = new GameObject("PlayerFigure");
		_body = new BaseFigure("MenusV2/Map/Figure/" + RoleGeneralLogicData.RoleNames[roleId]);
		_body.GetTransform().parent = _root.transform;
		_body.GetTransform().localPosition = Vector3.zero;
		_bodyY = 0f;
		_weapons = new BaseFigure[weaponIds.Length];
		for (int i = 0; i < weaponIds.Length && i < WeaponOffsets.Length; i++)
		{
			if (weaponIds[i] <= 0)
				continue;
			// The weapon's picture is named by its figure id (its third stat) in three digits, as
			// the equipment pages name it.
			_weapons[i] = new BaseFigure("MenusV2/Equipment/AllEquipmentFigures/" + WeaponGeneralLogicV2.kxq[weaponIds[i]].ToString("000"));
			_weapons[i].GetTransform().parent = _root.transform;
			_weapons[i].GetTransform().localPosition = WeaponOffsets[i];
			_weapons[i].GetTransform().localScale = Vector3.one * 0.5f;
		}
	}

	public virtual Transform GetTransform()
	{
		return _root.transform;
	}

	/// <summary>
	/// Called each frame while the figure is shown.
	/// </summary>
	public virtual void Update()
	{
		Vector3 position = _body.GetTransform().localPosition;
		position.y = _bodyY + Mathf.Sin(Time.time * 2f * Mathf.PI / BobPeriod) * BobHeight;
		_body.GetTransform().localPosition = position;
	}

	public virtual void Destroy()
	{
		UnityEngine.Object.Destroy(_root);
	}
}
