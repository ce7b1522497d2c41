/*
 * Runs a burning ground patch left by an owner NPC for a given lifetime. Each state update pauses
 * or resumes the looping sound and hits entities from a tag set chosen by the owner every 0.5 s.
 * In the last FIRE_FADE_FLASH_UP_TIME seconds it fades the sound and stops particle emission, and
 * Tick fades the ground. The particle effect and the sound are separate objects that Release
 * destroys.
 */
using System;
using UnityEngine;
using Combat;

[Serializable]
public class NPCFireArea : BaseDynamicObject, IAttackInfo
{
	[NonSerialized] private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry27;

	private bool _isToBeDestroyed;

	private float _existTimeLeft;
	private float _attackValue;
	private float _attackCD;

	private float _fireRange;

	protected BaseNPC _owner;

	protected GameObject _particleEffect;

	private Flasher _fadeOutFlasher;

	protected AudioSource _loopSound;
	protected float _originalVolume;

	protected float FIRE_ATTACK_CD;
	protected Color FIRE_FADE_FLASH_COLOR;
	protected float FIRE_FADE_FLASH_UP_TIME;
	protected float FIRE_FADE_FLASH_HOLD_TIME;
	protected float FIRE_FADE_FLASH_DOWN_TIME;
	protected int FIRE_FADE_FLASH_TIMES;

	[NonSerialized] private static string ParticleEffectPath = "Effect/PureParticle/ArrowFireParticle";

	public NPCFireArea(GameObject Obj, int MMID, int SCppID, int EnemyType, float AttackValue, float LifeTime, float FireRange, BaseNPC Owner) : base(Obj, NPCFireArea.ObjectTypeId, MMID, SCppID, EnemyType)
	{
		FIRE_ATTACK_CD = 0.5f;
		FIRE_FADE_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.05f);
		FIRE_FADE_FLASH_UP_TIME = 1.0f;
		FIRE_FADE_FLASH_HOLD_TIME = 0.1f;
		FIRE_FADE_FLASH_TIMES = 1;

		_attackValue = AttackValue;
		// Starting at 0 lets the first state update attack at once.
		_attackCD = 0;

		_isToBeDestroyed = false;

		_existTimeLeft = LifeTime;

		_fireRange = FireRange;

		_owner = Owner;

		_particleEffect = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(NPCFireArea.ParticleEffectPath) as GameObject) as GameObject;

		// The effect is placed once and has no parent, so it stays put if this object moves.
		_particleEffect.transform.position = _dynamicObjTransform.position;

		_particleEffect.transform.Find("FireFireParticle").renderer.materials[0].renderQueue = ParticleData.fim;

		_fadeOutFlasher = new Flasher(_particleEffect.transform.Find("FireGround").GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer, FIRE_FADE_FLASH_COLOR, FIRE_FADE_FLASH_UP_TIME, FIRE_FADE_FLASH_HOLD_TIME, FIRE_FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
		(_particleEffect.transform.Find("FireGround").GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

		_loopSound = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ThrowBLoopSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		_loopSound.loop = true;
		if (!AudioGeneralLogicV2.IsSoundMuted())
			_loopSound.Play();

		// Saved so the fade can scale the volume down from the clip's own level.
		_originalVolume = _loopSound.volume;
	}

	protected override void UpdateView()
	{
	}

	protected override void UpdateState()
	{
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			if (_loopSound.isPlaying)
				_loopSound.Pause();
		}
		else if (_loopSound.time != 0)
		{
			if (AudioGeneralLogicV2.IsSoundMuted() == false && _loopSound.isPlaying == false)
				_loopSound.Play();
		}

		// In the final stretch the volume drops linearly: 0.5 s left of a 1 s fade gives half the
		// original volume.
		if (!(_existTimeLeft >= FIRE_FADE_FLASH_UP_TIME))
		{
			if (_loopSound.isPlaying)
				_loopSound.volume = (_existTimeLeft / FIRE_FADE_FLASH_UP_TIME) * _originalVolume;
		}

		_attackCD -= Time.deltaTime;

		if (_attackCD < 0)
		{
			// The timer is reset rather than added to, so any overshoot is dropped and hits come
			// no more often than every 0.5 s.
			_attackCD = FIRE_ATTACK_CD;
			int[] targets = null;
			// Uses the hfs tags when an owner exists and its check returns true; otherwise it uses
			// hfy.
			if (_owner != null && _owner.__n653b3bb3e18ef84d5b1e8ff9())
				targets = EntityData.hfs;
			else
				targets = EntityData.hfy;
			InteractiveManager.InteractAllByTags(this, targets, new int[] { InteractiveManager.Tag01 });
		}

		_existTimeLeft -= Time.deltaTime;

		// Past its lifetime the area is marked for destruction. Inside the fade window, emission
		// stops so the flames die out before removal.
		if (_existTimeLeft < 0)
			_isToBeDestroyed = true;
		else if (_existTimeLeft < FIRE_FADE_FLASH_UP_TIME)
			_particleEffect.transform.Find("FireFireParticle").particleEmitter.emit = false;
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Tick()
	{
		base.Tick();
		if (!(_existTimeLeft >= FIRE_FADE_FLASH_UP_TIME))
		{
			// The IsFlashing check starts the fade once instead of restarting it on every tick.
			if (!_fadeOutFlasher.IsFlashing())
				_fadeOutFlasher.Start(FIRE_FADE_FLASH_TIMES);
		}

		_fadeOutFlasher.Update();
	}

	public override void Release()
	{
		if (_particleEffect != null)
			UnityEngine.Object.Destroy(_particleEffect);
		if (_loopSound != null)
		{
			_loopSound.Stop();
			UnityEngine.Object.Destroy(_loopSound.gameObject);
		}
		base.Release();
	}

	public override int GetReach()
	{
		// The reach returned is the fire range cut to an int.
		return (int)_fireRange;
	}

	public override float GetHeightValue()
	{
		// Returns 1 / 0.33, about 3.03.
		return 1f / 0.33f;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, attackTarget.IsPlayer(), false, 0, 0, 1, 3, 0, 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		// Null when there is no owner or the owner is not an IComboChain.
		return _owner as IComboChain;
	}

	public virtual float GetExistTimeLeft()
	{
		return _existTimeLeft;
	}

	/// <summary>
	/// A value under FIRE_FADE_FLASH_UP_TIME puts the area straight into its fade phase.
	/// </summary>
	public virtual void SetExistTimeLeft(float time)
	{
		_existTimeLeft = time;
	}
}
