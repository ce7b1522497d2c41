/*
 * Drives a weapon trail effect each frame and tracks whether it is showing. The constructor sets
 * the trail's render queue and resets its time. StartTrail and StopTrail toggle the showing flag.
 * UpdateTrail advances the trail in fixed sub-steps and sets its local z to one of two fixed
 * values.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class WeaponTrailer {
	
	private WeaponTrail _weaponTrail;
	private bool _isShowing;
	private float _weaponTrialTempT;
	private float _weaponTrialDeltaTime;
	private float _weaponTrialAnimationIncrement;
	
	public WeaponTrailer(WeaponTrail weaponTrail,float weaponTrialDeltaTime,float weaponTrialAnimationIncrement){
		_weaponTrail = weaponTrail;
		_weaponTrail.renderer.materials[0].renderQueue =ParticleData.ParticleRenderQueue;
		_weaponTrail.SetTime(0f, 0,1);
		_isShowing=false;
		_weaponTrialDeltaTime = weaponTrialDeltaTime;
		_weaponTrialAnimationIncrement = weaponTrialAnimationIncrement;
	}
	
	public virtual void UpdateTrail(){
		// Frame time is capped at 0.066 s, which overwrites the value given to the constructor.
		// Sub-steps of the increment are taken until they pass it, and the overshoot carries to
		// the next frame. For example, with an increment of 0.01 and a 0.025 frame, three steps
		// reach 0.03 and 0.005 carries over.
		_weaponTrialDeltaTime = Mathf.Clamp(Time.deltaTime, 0, 0.066f);
		if (_weaponTrialDeltaTime > 0) {
			while (_weaponTrialTempT < _weaponTrialDeltaTime) {
				_weaponTrialTempT += _weaponTrialAnimationIncrement;
				if ( _weaponTrail.time > 0) {
					_weaponTrail.Itterate(Time.time - _weaponTrialDeltaTime + _weaponTrialTempT);
				} else {
					// Once the trail's time has run out, it is cleared and reported as not
					// showing.
					_weaponTrail.ClearTrail();
					_isShowing=false;
				}
			}
			_weaponTrialTempT -= _weaponTrialDeltaTime;
			if ( _weaponTrail.time > 0) {
				_weaponTrail.UpdateTrail(Time.time, _weaponTrialDeltaTime);
			}
		}
		// eulerAngles.y lies in 0 to 360, so 0.1 applies only at exactly 0 degrees and -0.1 in
		// every other case.
		float zValue = (( _weaponTrail.transform.eulerAngles.y <= 0 ) ? 0.1f : -0.1f);
		Vector3 posValue = _weaponTrail.transform.localPosition;
		posValue.z= zValue;
		_weaponTrail.transform.localPosition=posValue;
	}
	
	public virtual void StartTrail(float time,float Width,float SegNum,Color Col){
		_weaponTrail.StartWeaponTrail(time,Width,SegNum,Col);
		_isShowing=true;
	}
	
	public virtual void StopTrail(){
		_weaponTrail.ClearTrail();
		_isShowing=false;
	}
	
	public virtual bool IsShowing(){
		return _isShowing;
	}
}
