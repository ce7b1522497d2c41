/*
 * Wraps a transform with ButtonUp and ButtonDown children as a rect button that forwards clicks to
 * a callable and plays the main menu's click sound.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MultiSellButton : SimpleRectButtonBase
{
	private ICallable _callBack;
	private Transform _transform;

	/// <summary>
	/// Finds the ButtonUp and ButtonDown children by name and passes them, with PageSize and
	/// TimeoutSeconds, to the base constructor. Static fields are set before this runs.
	/// </summary>
	public MultiSellButton(Transform transform, ICallable callBack) : base(transform.Find("ButtonUp"), transform.Find("ButtonDown"), PageSize, TimeoutSeconds)
	{
		_transform = transform;
		_callBack = callBack;
	}
	
	[NonSerialized]
	public static int DialogId = 10036;
	[NonSerialized]
	public static int PageSize = 100;
	[NonSerialized]
	public static int TimeoutSeconds = 60;
	
	[NonSerialized]
	private static Vector3 FirstPosition = new Vector3(-432, -13, 150);
	[NonSerialized]
	private static Vector3 SecondPosition = new Vector3(-520, -13, 150);
	[NonSerialized]
	private static Vector3 ThirdPosition = new Vector3(-464, 47, 150);
	
	public override void OnClick()
	{
		// A null callback makes the click do nothing. Otherwise the callable gets an empty
		// argument array.
		if (!RuntimeServices.EqualityOperator(_callBack, null))
		{
			_callBack.Call(new object[0]);
		}
	}

	public override void PlayClickSound()
	{
		// The sound plays only when an object tagged MainMenuTab exists, and that object is looked
		// up twice.
		if ((bool)(UnityEngine.GameObject.FindWithTag("MainMenuTab")))
			( ((MonoMainMenuTab) ( ( (UnityEngine.GameObject.FindWithTag("MainMenuTab")).GetComponent( typeof(MonoMainMenuTab) ) ) )) ).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
	}

	public virtual void DestroySelf()
	{
		// Removes the whole GameObject passed to the constructor, including both button children.
		UnityEngine.Object.Destroy(_transform.gameObject);
	}

	public virtual Transform GetButtonTransform()
	{
		return _transform;
	}
}
