/*
 * Drives a flying enemy NPC with twin front engines and a back engine, and a timed multi-bullet
 * attack. ResetState and OnReset prepare the attack state, the gun effect and three engine
 * particles hung on named engine transforms. OnAnimationUpdated pulses the engine scale and keeps
 * each particle's velocity sign matched to IsPlayer(). CanStartAttack gates an attack on
 * horizontal range. AttackUpdate then counts the attack down, keeping the ship facing the target
 * and tracking its position until the last PRE_AIM_TIME seconds, and finally spawns the bullet
 * spread, muzzle effect, smoke and sound. OnDespawn destroys the particles so the next OnReset
 * builds new ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TwinJetFighter : BaseFlyNPC
{
	protected int NPC_TYPE;
	/// <summary>
	/// Render queue of the first material on the first child Renderer, captured on every
	/// ResetState.
	/// </summary>
	private int _defaultRenderQueue;
	protected float ATTACK_CD_TIME;
	protected float ATTACK_TRIGGER_TIME;
	protected float ATTACK_ACTIVE_MIN_RADIUS;
	protected float ATTACK_ACTIVE_MAX_RADIUS;
	protected float ATTACK_BULLET_NUM;
	protected float ATTACK_BULLET_DISTANCE;
	protected float ATTACK_SHOOTING_MIN_RADIUS;
	protected float NEAR_ATTACK_VALUE;
	protected Vector3 CREATE_BULLET_SHIFT_VEC;
	protected Vector3 CREATE_SMOKE_SHIFT_VEC;
	protected Transform _frontJetParticle1;
	protected Transform _frontJetParticle2;
	protected Transform _backJetParticle;
	protected float _particleTime;

	/// <summary>
	/// Static, so every TwinJetFighter shares one gun prefab; ResetState instantiates it the first
	/// time it finds it null.
	/// </summary>
	[NonSerialized] protected static GameObject gunPrefab;
	protected GunFirer _gunFirer;
	/// <summary>
	/// Target position the bullets are aimed at. It follows the target until PRE_AIM_TIME seconds
	/// of the attack remain, then stays frozen until the shot.
	/// </summary>
	protected Vector3 _aimedPosition;

	protected float PRE_AIM_TIME;

	/// <summary>
	/// Engine pulse settings: every 0.1 seconds the engine scale rises from 1 to 1.1 and falls back
	/// to 1.
	/// </summary>
	[NonSerialized] protected static float pulseDuration = (float)(0.1);
	[NonSerialized] protected static float baseScale = (float)(1);
	[NonSerialized] protected static float peakScale = (float)(1.1);
	/// <summary>
	/// Index into _soundList of the firing sound.
	/// </summary>
	[NonSerialized] protected static int fireSoundIndex = (int)(5);
	/// <summary>
	/// Guard that keeps the constructor from assigning the shift vectors more than once.
	/// </summary>
	private bool _shiftVectorsInitialized;

	public TwinJetFighter(GameObject a, int b, int g, bool i, int r, List<int> w, List<int> x, List<int> y, List<int> z, List<int> @as, bool by, bool cd, int @do) : base(a, b, g, i, r, w, x, y, z, @as, by, cd, @do)
	{
		if (_shiftVectorsInitialized) return;
		CREATE_BULLET_SHIFT_VEC = new Vector3((float)(-25), (float)(161), (float)(-1));
		CREATE_SMOKE_SHIFT_VEC = new Vector3((float)(115), (float)(171), (float)(0));
		_shiftVectorsInitialized = true;
	}

	protected override void ResetState(bool a)
	{
		_speedX = (int)(0);
		_speedZ = (int)(0);
		_attackTimeLeft = (int)(0);
		_inCurrentAttack = false;
		// Throws if _npcView has no child Renderer or that renderer has no materials.
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		_retreatDistanceX = (int)(0);
		_retreatDistanceZ = (int)(0);
		_attackCDTimeLeft = ATTACK_CD_TIME;
		// Base reset runs after this class's attack fields are cleared.
		base.ResetState(a);
		if (gunPrefab == null) gunPrefab = (GameObject)(UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(PlayerData.fnu) as GameObject)));
		// A new GunFirer is built on every reset, but all of them share the static prefab.
		_gunFirer = new GunFirer(PlayerData.fnx, gunPrefab, (int)(0));
	}

	protected override void OnReset()
	{
		_particleTime = (float)(0);
		// Each particle is created only while its field is null. OnDespawn nulls the fields, so
		// every spawn after a despawn gets fresh particles.
		if (_frontJetParticle1 == null)
		{
			_frontJetParticle1 = (Transform)(MonoBasicLevel.levelManager.GetParticleManager().AddEngineParticle());
			((ParticleEmitter)_frontJetParticle1.GetComponent(typeof(ParticleEmitter))).worldVelocity = new Vector3((float)(200), (float)(0), (float)(0));
			((ParticleEmitter)_frontJetParticle1.GetComponent(typeof(ParticleEmitter))).rndVelocity = new Vector3((float)(0), (float)(100), (float)(0));
			((ParticleEmitter)_frontJetParticle1.GetComponent(typeof(ParticleEmitter))).minEmission = (float)(400);
			((ParticleEmitter)_frontJetParticle1.GetComponent(typeof(ParticleEmitter))).maxEmission = (float)(400);
			Transform a;
			a = (Transform)(_npcTransform.Find("Body/UpBody/Wing/FrontWing/FrontEngine1"));
			// OnDespawn set this engine's scale to zero; it is restored here before the particle
			// is attached.
			a.localScale = Vector3.one;
			_frontJetParticle1.parent = a;
			_frontJetParticle1.localPosition = new Vector3((float)(0), (float)(0), (float)(-0.5));
			_frontJetParticle1.localScale = Vector3.one;
		}
		if (_frontJetParticle2 == null)
		{
			_frontJetParticle2 = (Transform)(MonoBasicLevel.levelManager.GetParticleManager().AddWideEngineParticle());
			((ParticleEmitter)_frontJetParticle2.GetComponent(typeof(ParticleEmitter))).worldVelocity = new Vector3((float)(200), (float)(-200), (float)(0));
			((ParticleEmitter)_frontJetParticle2.GetComponent(typeof(ParticleEmitter))).rndVelocity = new Vector3((float)(200), (float)(100), (float)(0));
			((ParticleEmitter)_frontJetParticle2.GetComponent(typeof(ParticleEmitter))).minEmission = (float)(200);
			((ParticleEmitter)_frontJetParticle2.GetComponent(typeof(ParticleEmitter))).maxEmission = (float)(200);
			Transform b;
			b = (Transform)(_npcTransform.Find("Body/UpBody/Wing/FrontWing/FrontEngine2"));
			b.localScale = Vector3.one;
			_frontJetParticle2.parent = b;
			_frontJetParticle2.localPosition = new Vector3((float)(0), (float)(0), (float)(-0.5));
			_frontJetParticle2.localScale = Vector3.one;
		}
		if (_backJetParticle == null)
		{
			_backJetParticle = (Transform)(MonoBasicLevel.levelManager.GetParticleManager().AddWideEngineParticle());
			((ParticleEmitter)_backJetParticle.GetComponent(typeof(ParticleEmitter))).worldVelocity = new Vector3((float)(50), (float)(200), (float)(0));
			((ParticleEmitter)_backJetParticle.GetComponent(typeof(ParticleEmitter))).rndVelocity = new Vector3((float)(100), (float)(0), (float)(0));
			((ParticleEmitter)_backJetParticle.GetComponent(typeof(ParticleEmitter))).minEmission = (float)(200);
			((ParticleEmitter)_backJetParticle.GetComponent(typeof(ParticleEmitter))).maxEmission = (float)(200);
			Transform g;
			g = (Transform)(_npcTransform.Find("Body/UpBody/Wing/BackWing/BackEngine"));
			g.localScale = Vector3.one;
			_backJetParticle.parent = g;
			_backJetParticle.localPosition = new Vector3((float)(0), (float)(0), (float)(-0.5));
			_backJetParticle.localScale = Vector3.one;
		}
	}

	protected override void OnAnimationUpdated()
	{
		float a;
		a = (float)(0);
		_particleTime += Time.deltaTime;
		// Pulse curve, using the 0.1 s duration: at 0.025 s the factor is 0.25*2 = 0.5, giving
		// Lerp(1, 1.1, 0.5) = 1.05. At 0.075 s it is 0.075*2/0.1 - 1 = 0.5, giving Lerp(1.1, 1,
		// 0.5) = 1.05. Past 0.1 s the timer restarts at 0 and the scale is 1.
		if (_particleTime > pulseDuration)
		{
			_particleTime = (float)(0);
			a = (float)(1);
		}
		else if (_particleTime <= pulseDuration / (float)(2))
			a = Mathf.Lerp(baseScale, peakScale, _particleTime / pulseDuration * (float)(2));
		else
			a = Mathf.Lerp(peakScale, baseScale, _particleTime * (float)(2) / pulseDuration - (float)(1));
		// Unity's bool conversion is also false for a destroyed object, so a particle destroyed
		// elsewhere is skipped.
		if ((bool)((UnityEngine.Object)_frontJetParticle1))
		{
			// Scales the engine transform the particle is parented to, not the particle itself.
			_frontJetParticle1.parent.localScale = Vector3.one * a;
			var b = ((int)((!IsPlayer() ? -(45) : 45)));
			var g = _frontJetParticle1.localEulerAngles;
			g.z = b;
			_frontJetParticle1.localEulerAngles = g;
			// Keeps the size of worldVelocity.x and sets its sign: positive when IsPlayer() is
			// true, negative otherwise. The other two particles use the same rule.
			var i = ((float)((!IsPlayer() ? -1 : 1) * Mathf.Abs(((ParticleEmitter)_frontJetParticle1.GetComponent(typeof(ParticleEmitter))).worldVelocity.x)));
			var r = ((ParticleEmitter)_frontJetParticle1.GetComponent(typeof(ParticleEmitter))).worldVelocity;
			r.x = i;
			((ParticleEmitter)_frontJetParticle1.GetComponent(typeof(ParticleEmitter))).worldVelocity = r;
		}
		if ((bool)((UnityEngine.Object)_frontJetParticle2))
		{
			_frontJetParticle2.parent.localScale = Vector3.one * a;
			var w = ((float)((!IsPlayer() ? -1 : 1) * Mathf.Abs(((ParticleEmitter)_frontJetParticle2.GetComponent(typeof(ParticleEmitter))).worldVelocity.x)));
			var x = ((ParticleEmitter)_frontJetParticle2.GetComponent(typeof(ParticleEmitter))).worldVelocity;
			x.x = w;
			((ParticleEmitter)_frontJetParticle2.GetComponent(typeof(ParticleEmitter))).worldVelocity = x;
		}
		if ((bool)((UnityEngine.Object)_backJetParticle))
		{
			_backJetParticle.parent.localScale = Vector3.one * a;
			var y = ((float)((!IsPlayer() ? -1 : 1) * Mathf.Abs(((ParticleEmitter)_backJetParticle.GetComponent(typeof(ParticleEmitter))).worldVelocity.x)));
			var z = ((ParticleEmitter)_backJetParticle.GetComponent(typeof(ParticleEmitter))).worldVelocity;
			z.x = y;
			((ParticleEmitter)_backJetParticle.GetComponent(typeof(ParticleEmitter))).worldVelocity = z;
		}
	}

	protected override void OnDespawn()
	{
		if ((bool)((UnityEngine.Object)_frontJetParticle1))
		{
			// Hides the engine transform, which stays on the model after its particle is
			// destroyed.
			_frontJetParticle1.parent.localScale = Vector3.zero;
			UnityEngine.Object.Destroy((UnityEngine.Object)(((Transform)_frontJetParticle1).gameObject));
			_frontJetParticle1 = null;
		}
		if ((bool)((UnityEngine.Object)_frontJetParticle2))
		{
			_frontJetParticle2.parent.localScale = Vector3.zero;
			UnityEngine.Object.Destroy((UnityEngine.Object)(((Transform)_frontJetParticle2).gameObject));
			_frontJetParticle2 = null;
		}
		if ((bool)((UnityEngine.Object)_backJetParticle))
		{
			_backJetParticle.parent.localScale = Vector3.zero;
			UnityEngine.Object.Destroy((UnityEngine.Object)(((Transform)_backJetParticle).gameObject));
			_backJetParticle = null;
		}
	}

	protected override void __n7a53cc5deb60512f3dacacc7()
	{
		base.__n7a53cc5deb60512f3dacacc7();
		// Gun effects are advanced after the base update has run.
		_gunFirer.UpdateEffects();
	}

	protected override void AttackUpdate()
	{
		// No attack logic runs while this check fails.
		if (!__n38b8bc5c86db41a80615b2f4())
		{
		}
		else
		{
			Vector3 a;
			a = _attackTarget.GetPosition();
			if (_inCurrentAttack)
			{
				// b is the horizontal offset to the target. If the target is to the right, scale.x
				// is set to -scale.z; if it is to the left, scale.x is set to +scale.z.
				var b = a.x - _npcTransform.position.x;
				if (b > (int)(0))
				{
					if (_npcTransform.localScale.x > (int)(0))
					{
						var g = -(((float)(_npcTransform.localScale.z)));
						var i = _npcTransform.localScale;
						i.x = g;
						_npcTransform.localScale = i;
					}
				}
				if (b < (int)(0) && _npcTransform.localScale.x < (int)(0))
				{
					var r = ((float)(_npcTransform.localScale.z));
					var w = _npcTransform.localScale;
					w.x = r;
					_npcTransform.localScale = w;
				}
				_attackTimeLeft -= Time.deltaTime;
				// The aim keeps following the target while more than PRE_AIM_TIME is left, so the
				// shot lands where the target was PRE_AIM_TIME seconds before it fires.
				if (_attackTimeLeft > PRE_AIM_TIME) _aimedPosition = _attackTarget.GetPosition();
				// The attack ends once the timer reaches zero or below: it fires, clears the
				// attack flag and restarts the cooldown at ATTACK_CD_TIME.
				if (!(_attackTimeLeft > (int)(0)))
				{
					__n1e1c23afd51f18678fc3ecfe();
					_inCurrentAttack = false;
					_attackTimeLeft = (float)(0);
					_attackCDTimeLeft = ATTACK_CD_TIME;
				}
			}
			else if (_attackCDTimeLeft != (float)(ATTACK_CD_TIME))
			{
				_inCurrentAttack = true;
				_attackTimeLeft = (float)(ATTACK_TRIGGER_TIME);
				_attackCDTimeLeft = (float)(0);
			}
		}
	}

	protected virtual void __n1e1c23afd51f18678fc3ecfe()
	{
		float a;
		a = (float)(0);
		float b;
		b = (float)(0);
		float g;
		g = (float)(0);
		// i is the offset of the first bullet, which centers the spread on the aim point. With 3
		// bullets 20 apart, i = -20 and the offsets are -20, 0 and 20.
		var i = -(ATTACK_BULLET_NUM - 1) / 2 * ATTACK_BULLET_DISTANCE;
		var r = (int)(0);
		Vector3 w;
		for (; r < ATTACK_BULLET_NUM; r++)
		{
			w = _aimedPosition + new Vector3(((float)(i + r * ATTACK_BULLET_DISTANCE)), (float)(0), (float)(0));
			// Positive scale.x puts the muzzle at +CREATE_BULLET_SHIFT_VEC.x; the other branch
			// mirrors it to -x.
			if (_npcTransform.localScale.x > (int)(0))
			{
				a = _npcTransform.position.x + CREATE_BULLET_SHIFT_VEC.x;
				b = _npcTransform.position.y + CREATE_BULLET_SHIFT_VEC.y;
				g = _npcTransform.position.z + CREATE_BULLET_SHIFT_VEC.z;
				// The spread is used only if the aim point is more than ATTACK_SHOOTING_MIN_RADIUS
				// to the left. Otherwise the bullets target pos.x - radius plus their offset, at
				// the ship's own z.
				if (_aimedPosition.x - _npcTransform.position.x + ATTACK_SHOOTING_MIN_RADIUS < (int)(0))
				{
					// The y passed is CREATE_BULLET_SHIFT_VEC.y by itself; the world-space b is
					// used only for the gun effect.
					NPC270Bullet bullet = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc270Bullet(a, (float)(CREATE_BULLET_SHIFT_VEC.y), g, (int)(w.x), (int)(w.z), (int)(_attackValue), (float)(RETREAT_DISTANCE), (BaseNPC)this, (int)(_runtimeID));
				}
				else MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc270Bullet(a, (float)(CREATE_BULLET_SHIFT_VEC.y), g, (int)(_npcTransform.position.x - ATTACK_SHOOTING_MIN_RADIUS + i + r * ATTACK_BULLET_DISTANCE), (int)(_npcTransform.position.z), (int)(_attackValue), (float)(RETREAT_DISTANCE), (BaseNPC)this, (int)(_runtimeID));
			}
			else
			{
				a = _npcTransform.position.x - CREATE_BULLET_SHIFT_VEC.x;
				b = _npcTransform.position.y + CREATE_BULLET_SHIFT_VEC.y;
				g = _npcTransform.position.z + CREATE_BULLET_SHIFT_VEC.z;
				// Mirror of the left-facing check: the aim point must be more than
				// ATTACK_SHOOTING_MIN_RADIUS to the right, or the bullets target pos.x + radius
				// plus their offset.
				if (_aimedPosition.x - _npcTransform.position.x - ATTACK_SHOOTING_MIN_RADIUS > (int)(0))
				{
					NPC270Bullet bullet = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc270Bullet(a, (float)(CREATE_BULLET_SHIFT_VEC.y), g, (int)(w.x), (int)(w.z), (int)(_attackValue), (float)(RETREAT_DISTANCE), (BaseNPC)this, (int)(_runtimeID));
				}
				else
				{
					NPC270Bullet bullet = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc270Bullet(a, (float)(CREATE_BULLET_SHIFT_VEC.y), g, (int)(_npcTransform.position.x + ATTACK_SHOOTING_MIN_RADIUS + i + r * ATTACK_BULLET_DISTANCE), (int)(_npcTransform.position.z), (int)(_attackValue), (float)(RETREAT_DISTANCE), (BaseNPC)this, (int)(_runtimeID));
				}
			}
		}
		// Fires the muzzle effect once per volley at the last computed muzzle position. With zero
		// bullets the loop never runs, and a, b and g stay 0.
		_gunFirer.Fire(a, b, g, (bool)(IsPlayer()));
		var x = ((float)(_npcTransform.position.x + (!IsPlayer() ? -(1) : 1) * CREATE_SMOKE_SHIFT_VEC.x));
		var y = ((float)(_npcTransform.position.y + CREATE_SMOKE_SHIFT_VEC.y));
		// The smoke's x shift is mirrored by IsPlayer(), and its z is pushed 1 further.
		var z = ((float)(_npcTransform.position.z + CREATE_SMOKE_SHIFT_VEC.z + 1));
		MonoBasicLevel.levelManager.GetParticleManager().AddRPGSmokeEffect(new Vector3(x, y, z), (bool)(IsPlayer()));
		// The fire sound is not restarted while it is still playing.
		if (!_soundList[fireSoundIndex].isPlaying) __n39cc92c170c478c2de707cba(fireSoundIndex);
	}

	public override bool CanStartAttack()
	{
		var b = __n38b8bc5c86db41a80615b2f4() && !IsOutOfBounds();
		if (!b)
		{
			return false;
		}
		float a;
		a = (float)(Mathf.Abs(_attackTarget.GetPosition().x - _npcTransform.position.x));
		// The horizontal distance must be strictly inside (MIN, MAX). With MIN 100 and MAX 400, a
		// distance of 250 passes, while 100 or 400 fail.
		var i = ((int)((!(a >= ATTACK_ACTIVE_MAX_RADIUS) && !(a <= ATTACK_ACTIVE_MIN_RADIUS) ? 1 : 0)));
		return i != 0;
	}
}
