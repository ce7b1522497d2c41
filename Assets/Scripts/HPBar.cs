using System;
using UnityEngine;

/// <summary>
/// Health bar shown above an enemy: it follows its owner at a fixed offset, shrinks its inner bar
/// with the health left, and shows the icons of the buffs on the owner.
/// </summary>
[Serializable]
public class HPBar
{
	private Transform _view;

	private Transform _innerBar;

	private float _innerFullScaleX;

	public HPBar(Transform owner, Vector3 offset)
	{
		_view = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("InLevelUI/HPBar"))).transform;
		_view.parent = owner;
		_view.localPosition = offset;
		_innerBar = _view.Find("Inner");
		// The prefab holds a full bar.
		_innerFullScaleX = _innerBar.localScale.x;
	}

	public virtual Transform GetView()
	{
		return _view;
	}

	/// <summary>
	/// ratio is the share of health left, 0 to 1.
	/// </summary>
	public virtual void UpdateHPBar(float ratio)
	{
		Vector3 scale = _innerBar.localScale;
		scale.x = _innerFullScaleX * Mathf.Clamp01(ratio);
		_innerBar.localScale = scale;
	}

	/// <summary>
	/// Shows the icon of each buff kind, children "BuffIcon" plus the kind.
	/// </summary>
	public virtual void setBuffIcon(int[] kinds)
	{
		for (int i = 0; i < kinds.Length; i++)
			_view.Find("BuffIcon" + kinds[i]).localScale = Vector3.one;
	}

	public virtual void removeBuffIcon(int[] kinds)
	{
		for (int i = 0; i < kinds.Length; i++)
			_view.Find("BuffIcon" + kinds[i]).localScale = Vector3.zero;
	}

	public virtual void DestroyMySelf()
	{
		UnityEngine.Object.Destroy(_view.gameObject);
	}
}
