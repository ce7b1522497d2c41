/*
 * Shows an arrow prefab for 2.5 seconds and flashes it near the end. The constructor builds it at
 * zero scale, so it stays invisible until Show sets full scale and starts the timer. Tick runs
 * each frame: it counts the timer down by the frame time, hides the arrow at zero, starts the
 * Flasher for the last stretch and keeps updating it while it flashes.
 */
using System;
using UnityEngine;

[Serializable]
public class GoArrow
{
	private static string PrefabPath = "InLevelUI_V3/GoArrow";

	private static float ShowDuration = 2.5f;

	public static Color FlashColor = new Color(1f, 1f, 1f, 0.1f);

	public static float FlashRiseTime = 0.04f;

	public static float FlashHoldTime = 0.04f;

	public static float FlashFallTime = 0.04f;

	public static int FlashCount = 6;

	/// <summary>
	/// Static initializers run in textual order, so this must stay below the four values it sums:
	/// (0.04 + 0.04 + 0.04) × 6 = 0.72 seconds.
	/// </summary>
	public static float FlashTotalTime = (FlashRiseTime + FlashHoldTime + FlashFallTime) * FlashCount;

	private GameObject _goView;

	private Transform _goTransform;

	private float _showTimeLeft;

	protected Flasher _flasher;

	public GoArrow()
	{
		_goView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(PrefabPath)) as GameObject;
		_goTransform = _goView.transform;
		_goTransform.localScale = Vector3.zero;
		_goTransform.position = new Vector3((float)(GlobalVars.GetScreenWidthForAspect() / 2 - 200), 40f, 0f);
		_showTimeLeft = 0f;
		((MeshRenderer)_goView.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		_flasher = new Flasher(_goView.GetComponent(typeof(Renderer)) as Renderer, FlashColor, FlashRiseTime, FlashHoldTime, FlashFallTime, Flasher.ColorFlag);
	}

	public virtual void Tick()
	{
		if (!(_showTimeLeft <= 0f))
		{
			_showTimeLeft -= Time.deltaTime;
			if (!(_showTimeLeft > 0f))
			{
				_goTransform.localScale = Vector3.zero;
				_flasher.Reset();
			}
			// Of the 2.5 seconds shown, the last 0.72 flash, which starts about 1.78 seconds after
			// Show.
			if (_showTimeLeft <= FlashTotalTime && !_flasher.IsFlashing()) _flasher.Start(FlashCount);
		}
		if (_flasher.IsFlashing()) _flasher.Update();
	}

	public virtual void Show()
	{
		_showTimeLeft = ShowDuration;
		_goTransform.localScale = Vector3.one;
	}
}
