/*
 * Tweens an object's local scale from a start to a destination with an overshooting ease-out.
 * Begin sets it up, Tick advances it each frame, and IsEnded turns true once the duration has
 * passed, while Cancel only stops it.
 */
using System;
using UnityEngine;

[Serializable]
public class Bounce
{
	private GameObject _good = null;

	private float _duration = 0;

	private float _pastTime = 0;

	private Vector3 _startScale = Vector3.zero;

	private Vector3 _destScale = Vector3.zero;

	private float _bounceRatio = 0;

	private bool _isBounceEnd = false;

	public virtual void Begin(GameObject target, float duration, Vector3 startScale, Vector3 destScale, float bounceRatio) {
        _good = target;
		_duration = duration;
		_pastTime = 0;
		_startScale = startScale;
		_destScale = destScale;
		_bounceRatio = bounceRatio;
	}

	public virtual void Tick() {
		if (_good == null) return;
		_pastTime += Time.deltaTime;
		Vector3 startScale = _startScale;
		Vector3 delta = _destScale - _startScale;
		// t runs from -1 to 0, and the factor ((r+1)t + r)t² + 1 goes from 0 to 1, overshooting
		// for r>0: with r=1 at t=-0.25 it is 1.03.
		float t = _pastTime / _duration - 1;
		float ratio = _bounceRatio;
		Vector3 scale = (((ratio + 1) * t + ratio) * t * t + 1) * delta + startScale;
		if (_pastTime < _duration) {
			_good.transform.localScale = scale;
			_isBounceEnd = false;
		}
		else {
			_good = null;
			_isBounceEnd = true;
		}
	}

	public virtual void Cancel() {
        _good = null;
	}

	public virtual bool IsEnded() { return _isBounceEnd; }
}
