/*
 * Shows a status message near the bottom-right corner for a fixed time and then removes itself.
 * Awake places the object and hides it at zero scale. Init chooses the message text from a status
 * number. Start builds a single colour flash on the text's renderer and starts the countdown. Each
 * Update advances the flash and shows the object on its first pass, then destroys the object once
 * the countdown drops below zero.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MonoSaveDataStatus : MonoBehaviour
{
	/// <summary>
	/// 4.5 seconds equals the flash's 0.5 up, 3.5 hold and 0.5 down, so the object is destroyed as
	/// the single flash ends.
	/// </summary>
	static float DisplayDuration = (float)4.5;
	public static Color STATUS_FLASH_COLOR = new Color((float)0.988, (float)0.671, (float)0.012, (float)1);
	/// <summary>
	/// Same colour as STATUS_FLASH_COLOR but with zero alpha; it is given to the flasher as its
	/// last argument.
	/// </summary>
	public static Color STATUS_FLASH_ORIGIN_COLOR = new Color((float)0.988, (float)0.671, (float)0.012, (float)0);
	public static float STATUS_FLASH_UP_TIME = (float)0.5;
	public static float STATUS_FLASH_HOLD_TIME = (float)3.5;
	public static float STATUS_FLASH_DOWN_TIME = (float)0.5;
	public static int STATUS_FLASH_TIMES = 1;
	
	private TextMesh _hintText;
	
	private float _displayTimeLeft;
	
	private Flasher _displayTextFadeFlasher;
	
	public virtual void Awake()
	{
		_hintText = (TextMesh)((TextMesh)transform.Find("StatusText").GetComponent(typeof(TextMesh))) as TextMesh;
		// Positions have their origin at the screen centre, so half the width minus 20 sits just
		// inside the right edge; for a width of 960, x is 460.
		int num = GlobalVars.GetScreenWidthForAspect() / 2 - 20;
		Vector3 position = transform.position;
		position.x = (float)num;
		transform.position = position;
		int num1 = -GlobalVars.GetScreenHeightForAspect() / 2 + 20;
		Vector3 vector3 = transform.position;
		vector3.y = (float)num1;
		transform.position = vector3;
		// Zero scale hides the object until the first Update restores it.
		transform.localScale = Vector3.zero;
		DontDestroyOnLoad(this);
	}
	
	public virtual void Init(int status)
	{
		// Status 1 uses the fixed Code640 text; any other value appends the number to the Code641
		// text.
		if (status != 1)
		{
			CommonMenuUIData.SetTextWithFont(transform.Find("StatusText"), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(CommonMenuUIData.Code641), status), CommonMenuUIData.ColorPureWhite, true);
		}
		else
		{
			CommonMenuUIData.SetTextById(transform.Find("StatusText"), CommonMenuUIData.Code640, CommonMenuUIData.ColorPureWhite, true);
		}
	}
	
	public virtual void Start()
	{
		_displayTextFadeFlasher = new Flasher(((Renderer)_hintText.GetComponentInChildren(typeof(Renderer))), STATUS_FLASH_COLOR, STATUS_FLASH_UP_TIME, STATUS_FLASH_HOLD_TIME, STATUS_FLASH_DOWN_TIME, Flasher.ColorFlag, STATUS_FLASH_ORIGIN_COLOR);
		_displayTextFadeFlasher.Start(STATUS_FLASH_TIMES);
		_displayTimeLeft = DisplayDuration;
	}
	
	public virtual void Update()
	{
		if (_displayTimeLeft >= 0)
		{
			_displayTimeLeft -= Time.deltaTime;
			_displayTextFadeFlasher.Update();
			if (transform.localScale == Vector3.zero)
			{
				transform.localScale = Vector3.one;
			}
		}
		// When the time reaches exactly 0 the object survives one more frame, because only a
		// negative value destroys it.
		if (_displayTimeLeft >= 0)
		{
			return;
		}
		_displayTextFadeFlasher = null;
		Destroy(gameObject);
	}
}
