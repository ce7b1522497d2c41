/*
 * Wraps an existing sort button object and uses its ButtonUp and ButtonDown children as the up and
 * down states at 100 by 60. A callback runs when the button is tapped.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class SortButton : SimpleRectButtonBase
{
  [NonSerialized]
  public static int SortLabelId = 10146;
  
	[NonSerialized]
	public static int SortButtonWidth = 100;

	[NonSerialized]
	public static int SortButtonHeight = 60;

	[NonSerialized]
	private static Vector3 BUTTON_HIDE_POS = new Vector3(-426f, 60f, 150f);

	[NonSerialized]
	private static Vector3 BUTTON_LEFT_POS = new Vector3(-514f, 60f, 150f);

	[NonSerialized]
	private static Vector3 BUTTON_RIGHT_POS = new Vector3(-458f, 60f, 150f);

	private ICallable _callBack;

	private Transform _transform;

	public SortButton(Transform transform, ICallable callBack) : base(transform.Find("ButtonUp"), transform.Find("ButtonDown"), SortButtonWidth, SortButtonHeight)
	{
		_transform = transform;
		_callBack = callBack;
	}

  public override void OnClick()
	{
		// With no callback set, a tap has no effect here.
		if (RuntimeServices.EqualityOperator(_callBack, null))
		{
		}
		else
		{
			_callBack.Call(new object[0]);
		}
	}

	public override void  PlayClickSound()
	{
		// Without an object tagged MainMenuTab there is no audio manager to reach, so the tap
		// makes no sound.
		if (GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}

  /// <summary>
  /// Removes the whole button object, not only its state children.
  /// </summary>
  public virtual void  DestroyView()
	{
		UnityEngine.Object.Destroy(_transform.gameObject);
	}

  public virtual Transform GetFrameTransform()
	{
    return _transform;
  }
}
