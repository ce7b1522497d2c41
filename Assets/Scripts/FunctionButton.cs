using System;
using UnityEngine;

/// <summary>
/// A round weapon button of the level controller. It reports its press, hold and release to the
/// controller under its number, and shows the icon of the weapon it fires.
/// </summary>
[Serializable]
public class FunctionButton : SimpleCircleButtonBase
{
	private SimpleController _controller;

	private int _index;

	private int _weaponIID;

	private Transform _weaponIcon;

	/// <summary>
	/// weaponIcon is the template of the icon mesh; each button shows its weapon on a copy of it.
	/// </summary>
	public FunctionButton(Transform buttonUp, Transform buttonDown, int radius, int index, SimpleController controller, Transform weaponIcon, int weaponIID) : base(buttonUp, buttonDown, radius)
	{
		_controller = controller;
		_index = index;
		_weaponIcon = (Transform)UnityEngine.Object.Instantiate(weaponIcon);
		_weaponIcon.parent = buttonUp.parent;
		_weaponIcon.position = buttonUp.position;
		__n36a9e7f1c95b82ffb99743e0(weaponIID);
	}

	/// <summary>
	/// Shows weapon weaponIID on the button; an id of zero or less leaves the slot empty.
	/// </summary>
	public virtual void __n36a9e7f1c95b82ffb99743e0(int weaponIID)
	{
		_weaponIID = weaponIID;
		if (weaponIID <= 0)
		{
			_weaponIcon.localScale = Vector3.zero;
			return;
		}
		_weaponIcon.renderer.material.mainTexture = _controller.GetWeaponTexture();
		((MeshFilter)_weaponIcon.GetComponent(typeof(MeshFilter))).mesh.uv = _controller.GetWeaponUVs(weaponIID);
		Vector2 size = _controller.GetWeaponSize(weaponIID);
		_weaponIcon.localScale = new Vector3(size.x, size.y, 1);
	}

	public override void OnPressed()
	{
		_controller.SetButtonDown(_index);
	}

	public override void OnReleased()
	{
		_controller.SetButtonUp(_index);
	}

	public override void OnCancelled()
	{
		_controller.SetButtonUp(_index);
	}

	protected override void ShowPressedVisual()
	{
		base.ShowPressedVisual();
		// Every frame after the one that pressed it, a finger kept on the button holds it.
		if (_fingerId != -1)
			_controller.SetButtonHeld(_index);
	}
}
