/*
 * Shows a fill level by scaling an inner bar's x against the x scale it had when built; frame and
 * background are only stored.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleXPBarBase
{
	protected Transform _frame;
	
	protected Transform _inner;
	
	protected Transform _backGround;
	
	protected float _originalScaleX;

	public SimpleXPBarBase(Transform frame, Transform inner, Transform backGround) {
        _frame = frame;
		_inner = inner;
		_backGround = backGround;
		_originalScaleX = _inner.localScale.x;
	}

    public virtual void SetFillRatio(float ratio) {
		// Not clamped: a ratio of 0.5 on an original 2 gives 1.
		float scaleX = _originalScaleX * ratio;
		Vector3 scale = _inner.localScale;
		scale.x = scaleX;
		_inner.localScale = scale;
	}
}
