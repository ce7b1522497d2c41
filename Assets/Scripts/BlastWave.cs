/*
 * Drives a short-lived shock wave that lives LifeSpan (0.5 s) and passes through timed stages in
 * UpdateState. Until ParticleSpawnDelay (0.1 s) nothing happens. On the first frame after that,
 * the particle view is created and attached, a fade flasher is built, and one area interaction
 * deals the wave's only damage. From then on the wave moves along x with rising speed. After
 * FadeStartTime (0.3 s) the flasher fades the particle over the remaining 0.2 s, and the object is
 * then flagged for destruction.
 */
#pragma warning disable 109
using System;

[System.Serializable]
public class @BlastWave : BaseDynamicObject, Combat.IAttackInfo {
	protected bool _isToBeDestroyed;
	protected float _attackValue;
	protected BasicPlayer _playerOwner;
	protected BasePlayerState _playerState;
	protected bool _isFaceLeft;
	protected float _timer;
	protected Flasher _fadeFlasher;
	protected float _speedX;
	private UnityEngine.GameObject _particleView;
	public BlastWave(UnityEngine.GameObject gameObject, BasicPlayer playerOwner, BasePlayerState playerState, int x, int z, float range, float attackValue, bool faceLeft, int ownerId) : base(gameObject, Layer, x, z, ownerId) {
		_isToBeDestroyed = false;
		_attackValue = attackValue;
		_playerOwner = playerOwner;
		_playerState = playerState;
		_isFaceLeft = faceLeft;
		_speedX = faceLeft ? -InitialSpeed : InitialSpeed;
		_timer = 0;
	}
	[System.NonSerialized()]
	protected static int Layer = DynamicObjectData.ObjectIdEntry53;
	[System.NonSerialized()]
	protected static float ParticleSpawnDelay = 0.1f;
	[System.NonSerialized()]
	protected static float FadeStartTime = 0.3f;
	[System.NonSerialized()]
	protected static float LifeSpan = 0.5f;
	[System.NonSerialized()]
	protected static float InitialSpeed = 800f;
	[System.NonSerialized()]
	protected static float Acceleration = 1000f;
	[System.NonSerialized()]
	protected static UnityEngine.Vector3 ParticleOffset = new UnityEngine.Vector3(0f, 50f, 0f);
	protected override void UpdateView() {
	}
	protected override void UpdateState() {
		// Once the wave is flagged, no further movement or interaction happens even if UpdateState
		// is still called.
		if (IsMarkedForDestroy()) {
			return;
		}
		_timer += UnityEngine.Time.deltaTime;
		if (!(_timer <= LifeSpan)) _isToBeDestroyed = true;
		else if (!(_timer <= FadeStartTime)) {
			// The IsFlashing check lets the fade start only once, on the first frame of this
			// stage.
			if (_fadeFlasher != null) if (!_fadeFlasher.IsFlashing())
					_fadeFlasher.Start();
			// Speed rises by Acceleration × deltaTime each frame (about +16 units/s per frame at
			// 60 fps), then the position advances by the new speed.
			_speedX += Acceleration * UnityEngine.Time.deltaTime;
			UnityEngine.Vector3 fadePosition = _dynamicObjTransform.position;
			fadePosition.x = _dynamicObjTransform.position.x + _speedX * UnityEngine.Time.deltaTime;
			_dynamicObjTransform.position = fadePosition;
			if (_fadeFlasher != null) _fadeFlasher.Update();
		}
		else {
			// Checking that _particleView is null limits this setup to a single frame, and the
			// wave does not move on that frame.
			if (!(_timer <= ParticleSpawnDelay) && _particleView == null) {
				UnityEngine.GameObject particlePrefab = AssetBundleDataV2.LoadAsset("Effect/PureParticle/BlastWaveParticle") as UnityEngine.GameObject;
				particlePrefab.transform.position = _dynamicObjTransform.position + ParticleOffset;
				_particleView = UnityEngine.Object.Instantiate(particlePrefab) as UnityEngine.GameObject;
				// Parenting makes the particle follow the wave's transform as it moves.
				_particleView.transform.parent = _dynamicObjTransform;
				UnityEngine.Quaternion rotation = _particleView.transform.localRotation;
				rotation.y = !_isFaceLeft ? 180f : 0f;
				_particleView.transform.localRotation = rotation;
				// The fade duration is LifeSpan − FadeStartTime (0.2 s), which matches the time
				// left when the fade starts.
				_fadeFlasher = new Flasher(_particleView.renderer, new UnityEngine.Color(1f, 1f, 1f, 0f), LifeSpan - FadeStartTime, 1f, 0f, Flasher.ColorFlag);
				MonoBasicLevel.levelManager.GetParticleManager().SetRenderQueue(_particleView, ParticleData.BlastWaveParticle);
				MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible(_particleView, true);
				// This is the only interaction call, so each target is hit at most once per wave;
				// the radius ForceB is the same value GetReach returns.
				InteractiveManager.InteractAllAround(this, DynamicObjectData.ForceA * 0.5f, DynamicObjectData.ForceB, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), new int[]{InteractiveManager.Tag01});
			}
			else if (!(_timer <= ParticleSpawnDelay)) {
				_speedX += Acceleration * UnityEngine.Time.deltaTime;
				UnityEngine.Vector3 position = _dynamicObjTransform.position;
				position.x = _dynamicObjTransform.position.x + _speedX * UnityEngine.Time.deltaTime;
				_dynamicObjTransform.position = position;
				if (_fadeFlasher != null) _fadeFlasher.Update();
			}
		}
	}
	public override bool IsMarkedForDestroy() => _isToBeDestroyed;
	public override bool IsPlayer() => _isFaceLeft;
	public override Combat.IComboChain GetNextCombo() => _playerOwner;
	public override int GetReach() => (int)DynamicObjectData.ForceB;
	public virtual AttackData GetAttackInfo(Combat.IAttackerUnit target) {
		float damage = _attackValue;
		// The sixth argument is 0 when facing right and π radians when facing left.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), damage, IsPlayer(), true, DynamicObjectData.ForceC, !_isFaceLeft ? 0 : 3.1415927f, 0, 0, 15, 2, 0, 1));
	}
}
