/*
 * Scales a dialog up from zero when it starts and back down when it is closed. Update lerps the
 * scale for TweenDuration seconds, then calls OnTweenInFinished or OutTweenFinished, which
 * destroys the object. Destroy only reverses the timer while the effect is on, and otherwise
 * removes the object at once.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoDialogBase : MonoBehaviour
{
	protected static float TweenDuration = 0.8f;

	protected bool _isShowTweenEffect = false;
	
	private bool _isTweenIn = false;
	
	private float _inTweenTime = 0;
	
	public virtual void Awake() {
		_isShowTweenEffect = true;
		_isTweenIn = true;
		_inTweenTime = 0;
	}

	public virtual void Start() {
		if (_isShowTweenEffect) {
			_inTweenTime = 0;
			_isTweenIn = true;
		transform.localScale = Vector3.zero;
		}
	}

	public virtual void Update() {
		if (_isShowTweenEffect) if (!(_inTweenTime >= TweenDuration)) {
			_inTweenTime += Time.deltaTime;
			// Lerping from the current scale by a growing fraction eases out and lands exactly on
			// the target when the fraction reaches 1.
			if (_isTweenIn) transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, _inTweenTime / TweenDuration); else transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, _inTweenTime / TweenDuration);
			if (!(_inTweenTime < TweenDuration)) if (_isTweenIn) OnTweenInFinished() ; else OutTweenFinished();
		}
	}

    protected virtual void OnTweenInFinished() {
    }

	protected virtual void OutTweenFinished() {
        Destroy(gameObject);
	}

	public virtual void Destroy() {
		if (_isShowTweenEffect) {
			_inTweenTime = 0;
			_isTweenIn = false;
		}
		else Destroy(gameObject);
	}

    public virtual bool IsActive() {
        return !(_isShowTweenEffect && !(_inTweenTime >= TweenDuration));
    }
}
