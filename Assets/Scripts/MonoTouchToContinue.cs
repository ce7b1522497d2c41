/*
 * Places a text object at the bottom centre of the screen and makes it pulse between faint and
 * full white. The pulse repeats 9999 times. Destroy lets other code remove the object.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MonoTouchToContinue : MonoBehaviour
{
	static int TextHeight = 48;
	public static Color FLASH_ORI_COLOR = new Color((float)1, (float)1, (float)1, (float)0.1);
	public static Color FLASH_COLOR = new Color((float)1, (float)1, (float)1, (float)1);
	public static float FLASH_UP_TIME = (float)0.45;
	public static float FLASH_HOLD_TIME = 1;
	public static float FLASH_DOWN_TIME = (float)0.45;
	public static int FLASH_TIMES = 9999;
	
	private Flasher _flasher;
	
	public virtual void Awake()
	{
		// Rests the 48-unit text on the bottom edge; for a height of 640, y is 24 - 320 = -296,
		// and z of -1 places it in front.
		transform.position = new Vector3(0, (float)(TextHeight / 2 - GlobalVars.GetScreenHeightForAspect() / 2), (float)-1);
	}
	
	public virtual void Start()
	{
		_flasher = new Flasher(transform.renderer, FLASH_COLOR, FLASH_UP_TIME, FLASH_HOLD_TIME, FLASH_DOWN_TIME, Flasher.ColorFlag, FLASH_ORI_COLOR);
		_flasher.Start(FLASH_TIMES);
		// This extra call applies the first colour in Start, before the first Update runs.
		_flasher.Update();
	}
	
	public virtual void Update()
	{
		// Updates stop once the flasher reports that it is no longer flashing.
		if (!RuntimeServices.EqualityOperator(_flasher, null) && _flasher.IsFlashing())
		{
			_flasher.Update();
		}
	}
	
	public virtual void Destroy()
	{
		Destroy(gameObject);
	}
}
