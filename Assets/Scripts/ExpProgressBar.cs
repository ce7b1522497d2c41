using System;
using UnityEngine;

/// <summary>
/// Experience bar of an equipment panel: the bar shows the experience held, and the preview bar
/// behind it the experience there will be after a power-up. Both are scaled along x.
/// </summary>
[Serializable]
public class ExpProgressBar
{
	private Transform _bar;

	private Transform _previewBar;

	private float _fullScaleX;

	public ExpProgressBar(Transform root)
	{
		_bar = root.Find("Bar");
		_previewBar = root.Find("PreviewBar");
		// The prefab holds both bars full, so their scale then is the scale of a full bar.
		_fullScaleX = _bar.localScale.x;
	}

	/// <summary>
	/// ratio is the share of the level's experience held, 0 to 1.
	/// </summary>
	public virtual void SetBarValue(float ratio)
	{
		ScaleBar(_bar, ratio);
	}

	/// <summary>
	/// ratio is the share there will be after the power-up; 0 hides the preview.
	/// </summary>
	public virtual void SetPreview(float ratio)
	{
		ScaleBar(_previewBar, ratio);
	}

	private void ScaleBar(Transform bar, float ratio)
	{
		Vector3 scale = bar.localScale;
		scale.x = _fullScaleX * Mathf.Clamp01(ratio);
		bar.localScale = scale;
	}
}
