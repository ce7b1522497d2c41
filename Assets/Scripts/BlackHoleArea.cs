/*
 * Runs a damaging area that pulses every BLACKHOLE_ATTACK_CD (0.5 s) while it lives. Damage is
 * full inside FullDamageRadius, falls to half at the edge of the range and is zero beyond it. The
 * constructor spawns a particle effect and a looping sound; UpdateState pauses and resumes the
 * sound with the level's action state, and Release tears both down. Lifetime has two phases: the
 * normal countdown, which SetScale can extend up to 15 s, then a one-second annihilation phase
 * with no attacks, after which the object is flagged for destruction.
 */
#pragma warning disable 109
using System;

[System.Serializable]
public class @BlackHoleArea : BaseDynamicObject, Combat.IAttackInfo, Combat.IHitScorer, Combat.IScalable, Combat.IResettable {
	private bool _isToBeDestroyed;
	private float _existTimeLeft;
	private float _attackValue;
	private float _attackCD;
	private float _blackholeRange;
	protected BasicPlayer _playerOwner;
	private BaseShurikenParticle _particleEffect;
	private Flasher _fadeOutFlasher;
	protected UnityEngine.AudioSource _loopSound;
	protected float _originalVolume;
	protected float BLACKHOLE_ATTACK_CD;
	protected float ANNIHILATION_TIME;
	private bool _annihilated;
	public BlackHoleArea(UnityEngine.GameObject gameObject, int x, int z, int ownerId, float attackValue, float existTime, float blackholeRange, BasicPlayer playerOwner) : base(gameObject, ObjectTypeId, x, z, ownerId) {
		BLACKHOLE_ATTACK_CD = 0.5f;
		ANNIHILATION_TIME = 1f;
		_attackValue = attackValue;
		// Starting the cooldown at zero makes the first UpdateState attack at once, because the
		// cooldown goes negative straight away.
		_attackCD = 0;
		_isToBeDestroyed = false;
		_existTimeLeft = existTime;
		_blackholeRange = blackholeRange;
		_playerOwner = playerOwner;
		UnityEngine.Vector3 effectPosition = _dynamicObjTransform.position;
		effectPosition.y = effectPosition.y + 70;
		_particleEffect = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.BlackHoleParticle, effectPosition);
		_loopSound = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.BlackHoleSound) as UnityEngine.GameObject) as UnityEngine.GameObject).GetComponent<UnityEngine.AudioSource>();
		_loopSound.loop = true;
		// If sound is muted at spawn, the clip never starts, so its time stays 0 and UpdateState
		// will not start it later either.
		if (!AudioGeneralLogicV2.IsSoundMuted()) _loopSound.Play();
		_originalVolume = _loopSound.volume;
	}
	[System.NonSerialized()]
	private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry33;
	[System.NonSerialized()]
	private static float MinDamageRatio = 0.5f;
	[System.NonSerialized()]
	private static int FullDamageRadius = 50;
	[System.NonSerialized()]
	private static float MaxExistTime = 15f;
	protected override void UpdateView() {
	}
	protected override void UpdateState() {
		// The loop is paused during the level's action state. Afterwards it resumes only if it had
		// played before, which a nonzero playback time indicates.
		if (MonoBasicLevel.levelManager.IsInActionState()) {
			if (_loopSound.isPlaying) _loopSound.Pause();
		}
		else if (_loopSound.time != 0) {
			if (!AudioGeneralLogicV2.IsSoundMuted()) if (!_loopSound.isPlaying) _loopSound.Play();
		}
		_attackCD -= UnityEngine.Time.deltaTime;
		if (!(_attackCD >= 0)) {
			if (!_annihilated) {
				_attackCD = BLACKHOLE_ATTACK_CD;
				if (_playerOwner != null) {
					// With an owner, the Tag36 pass runs first, and any unit it returns clears the
					// owner's black-hole stack through ApplyHitsToOwner. The results of the
					// separate Tag01 pass are not checked.
					System.Collections.Generic.List<Combat.IAttackerUnit> hitUnits = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), new int[]{InteractiveManager.Tag36});
					ApplyHitsToOwner(hitUnits);
					InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), new int[]{InteractiveManager.Tag01});
				}
				else {
					// Without an owner, both tags are applied in one pass to every unit type.
					InteractiveManager.InteractAllByTags(this, EntityData.AllUnitTypes, new int[]{InteractiveManager.Tag36, InteractiveManager.Tag01});
				}
			}
		}
		_existTimeLeft -= UnityEngine.Time.deltaTime;
		// The first expiry switches to the annihilation phase and reloads the timer with
		// ANNIHILATION_TIME; the second expiry flags destruction. During annihilation, attacks
		// stop and SetScale has no effect.
		if (!(_existTimeLeft >= 0)) {
			if (!_annihilated) {
				_existTimeLeft = ANNIHILATION_TIME;
				_annihilated = true;
			}
			else _isToBeDestroyed = true;
		}
	}
	public override bool IsMarkedForDestroy() => _isToBeDestroyed;
	public override void Tick() => base.Tick();
	public override void Release() {
		if (_particleEffect != null) _particleEffect.StopEmission();
		if (_loopSound != null) {
			_loopSound.Stop();
			UnityEngine.Object.Destroy(_loopSound.gameObject);
		}
		base.Release();
	}
	public override int GetReach() => (int)_blackholeRange;
	public override float GetHeightValue() => 3.030303f;
	public override Combat.IComboChain GetNextCombo() => _playerOwner;
	/// <summary>
	/// Returns the time left in whichever phase is running, so during annihilation it is the
	/// annihilation countdown.
	/// </summary>
	public virtual float GetScoreBonus() => _existTimeLeft;
	public virtual float GetBlackholeRange() => _blackholeRange;
	public virtual void SetScale(float extraTime) {
		// An extension applies only to an owned area that is still in its normal phase, and only
		// for positive extraTime. For example, 14 s left plus 3 s is clamped to MaxExistTime, 15
		// s.
		if (_playerOwner != null) if (!(_existTimeLeft <= 0)) if (!(extraTime <= 0)) if (!_annihilated) {
							_existTimeLeft += extraTime;
							if (!(_existTimeLeft <= MaxExistTime)) _existTimeLeft = MaxExistTime;
						}
	}
	public override int GetFaction() => 100;
	public virtual float GetScoreBase() => 1;
	public virtual float ScoreHit(UnityEngine.Vector3 position, int hitIndex, bool isDirect) {
		// Uses full 3D distance, whereas GetAttackInfo measures on the x–z plane. With range 250
		// and attack 100: distance 40 gives 100; 150 gives 100 × (0.5 + 0.5 × 100/200) = 75; 250
		// gives 50; beyond 250 gives 0.
		float distance = UnityEngine.Vector3.Distance(GetPosition(), position);
		float damage;
		if (!(distance <= _blackholeRange)) damage = 0;
		else {
			damage = _attackValue;
			if (!(distance <= FullDamageRadius)) damage *= MinDamageRatio + (1f - MinDamageRatio) * ((_blackholeRange - distance) / (_blackholeRange - FullDamageRadius));
		}
		return damage;
	}
	public virtual void ApplyHitsToOwner(System.Collections.Generic.List<Combat.IAttackerUnit> hitUnits) {
		// Any hit at all clears the stack; the number of hits does not matter.
		if (hitUnits.Count > 0) _playerOwner.ClearBlackHoleStack();
	}
	public virtual AttackData GetAttackInfo(Combat.IAttackerUnit target) {
		UnityEngine.Vector3 targetPosition = target.GetPosition();
		float dx = targetPosition.x - _dynamicObjTransform.position.x;
		float dz = targetPosition.z - _dynamicObjTransform.position.z;
		// Height is ignored, so a target above or below the centre takes the same damage as one at
		// the same ground distance.
		float distance = UnityEngine.Mathf.Sqrt(dx * dx + dz * dz);
		float damage = _attackValue;
		if (!(distance <= _blackholeRange)) damage = 0;
		else if (!(distance <= FullDamageRadius)) damage *= MinDamageRatio + (1f - MinDamageRatio) * ((_blackholeRange - distance) / (_blackholeRange - FullDamageRadius));
		// The remaining arguments depend on context: the fifth is 0.1 outside PvP and 0 in PvP,
		// and the ninth is 15 for an owned area and 4 otherwise.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), damage, !target.IsPlayer(), true, !MonoBasicLevel.levelManager.IsPvPLevel() ? 0.1f : 0, 
            0, 1, 5, _playerOwner != null ? 15 : 4, 2, 0, 1));
	}
	public override int GetHitForce() => _playerOwner == null ? _runtimeID : _playerOwner.GetHitForce();
	/// <summary>
	/// Resetting removes the area rather than restoring it.
	/// </summary>
	public virtual void ResetState() => _isToBeDestroyed = true;
}
