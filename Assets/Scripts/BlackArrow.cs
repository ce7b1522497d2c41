/*
 * Moves an arrow in a straight line along x, from its spawn point to a point FlyDistance (1200)
 * units ahead in the facing direction, over FlyDuration (0.2 s). It has no attack logic of its
 * own. The constructor fixes both endpoints and the sprite flip. Each UpdateState advances the
 * timer and interpolates between the endpoints, and IsMarkedForDestroy reports when the flight is
 * over.
 */
#pragma warning disable 109
using System;

[System.Serializable]
public class @BlackArrow : BaseDynamicObject {
	private bool _isToBeDestroyed;
	private float _timeLeft;
	private UnityEngine.Vector3 _bornCenter;
	private UnityEngine.Vector3 _targetPlace;
	public BlackArrow(UnityEngine.GameObject gameObject, UnityEngine.Vector3 position, int ownerId, bool faceLeft) : base(gameObject, ObjectTypeId, (int)position.x, (int)position.z, ownerId, false) {
		// The base constructor receives integer-truncated x and z, so the exact float position, y
		// included, is reapplied here before it is stored as the flight start.
		_dynamicObjTransform.position = position;
		_bornCenter = _dynamicObjTransform.position;
		_targetPlace = _dynamicObjTransform.position;
		UnityEngine.Vector3 scale = _dynamicObjTransform.localScale;
		// The sprite is mirrored by giving scale.x the magnitude of scale.z: positive when facing
		// left, negative when facing right.
		if (faceLeft) {
			scale.x = _dynamicObjTransform.localScale.z;
			_dynamicObjTransform.localScale = scale;
			_targetPlace.x = _targetPlace.x - FlyDistance;
		}
		else {
			scale.x = -_dynamicObjTransform.localScale.z;
			_dynamicObjTransform.localScale = scale;
			_targetPlace.x = _targetPlace.x + FlyDistance;
		}
		_timeLeft = FlyDuration;
		_isToBeDestroyed = false;
	}
	[System.NonSerialized()]
	private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry38;
	[System.NonSerialized()]
	private static float FlyDuration = 0.2f;
	[System.NonSerialized()]
	private static int FlyDistance = 1200;
	protected override void UpdateView() {
	}
	protected override void UpdateState() {
		_timeLeft -= UnityEngine.Time.deltaTime;
		// The interpolation factor runs from 0 to 1. For example, 0.05 s in, _timeLeft is 0.15, t
		// is 0.25 and the arrow is 300 units along. When time runs out the arrow is flagged
		// without snapping to the end point.
		if (!(_timeLeft > 0)) _isToBeDestroyed = true;
		else _dynamicObjTransform.position = UnityEngine.Vector3.Lerp(_bornCenter, _targetPlace, 1f - _timeLeft / FlyDuration);
	}
	public override bool IsMarkedForDestroy() => _isToBeDestroyed;
	public override void Tick() => base.Tick();
	public override void Release() => base.Release();
}
