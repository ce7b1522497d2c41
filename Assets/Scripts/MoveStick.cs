using System;
using UnityEngine;

/// <summary>
/// The movement stick of the level controller: while it is held, the player moves toward the angle
/// it points at.
/// </summary>
[Serializable]
public class MoveStick : SimpleJoyStickBase
{
	private SimpleController _controller;

	public MoveStick(Transform stickUp, Transform stickDown, int buttonRadius, int farRadius, SimpleController controller) : base(stickUp, stickDown, buttonRadius, farRadius)
	{
		_controller = controller;
	}

	protected override void OnAngleChanged()
	{
		if (_isDown)
			_controller.StartMoving((int)GetDisplayAngle());
	}
}
