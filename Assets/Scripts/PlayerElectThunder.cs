/*
 * Creates a lightning strike that, as soon as it is built, hands itself to InteractiveManager with
 * the owner's target types, shakes the camera and plays its sound. The strike lives for
 * PER_THUNDER_EXIST_TIME seconds, and its animation is stretched to fill that span. After
 * PER_THUNDER_FADE_OUT_TIME, the bolt and the ash on the ground start a colour fade through two
 * Flashers, which are ticked every frame until the lifetime ends. The animation freezes while the
 * level is in action state, and Release leaves the sound object to finish on its own.
 */
using System;
using System.Collections.Generic;
using Combat;
using UnityEngine;

[Serializable]
public class PlayerElectThunder : BaseDynamicObject, IAttackInfo, IProjectileLauncher
{
	[NonSerialized]
	public static float ThunderRange;

	[NonSerialized]
	public static float ThunderHeight;

	[NonSerialized]
	private static int _dynamicObjectType;

	private bool _isToBeDestroyed;

	/// <summary>
	/// Counts down from PER_THUNDER_EXIST_TIME; reaching zero marks the strike for removal.
	/// </summary>
	private float _existTimeLeft;

	/// <summary>
	/// Counts down from PER_THUNDER_FADE_OUT_TIME. The frame on which it first drops below zero
	/// starts the fade flashers.
	/// </summary>
	private float _fadeOutTimeLeft;

	protected float CAMERA_SHAKE_TIME;

	protected float CAMERA_SHAKE_RANGE;

	private float _attackValue;

	private float _retreatDistance;

	private float _attackRadius;

	protected AudioSource _thunderSound;

	[NonSerialized]
	private static float PER_THUNDER_EXIST_TIME;

	[NonSerialized]
	private static float PER_THUNDER_FADE_OUT_TIME;

	protected Flasher _fadeFlasher;

	protected Flasher _groundFadeFlasher;

	protected BasicPlayer _owner;

	/// <summary>
	/// White with zero alpha, handed to the bolt's Flasher as its colour.
	/// </summary>
	[NonSerialized]
	private static Color THUNDER_FADE_FLASH_COLOR;

	[NonSerialized]
	private static float THUNDER_FADE_FLASH_UP_TIME;

	[NonSerialized]
	private static float THUNDER_FADE_FLASH_HOLD_TIME;

	[NonSerialized]
	private static float THUNDER_FADE_FLASH_DOWN_TIME;

	[NonSerialized]
	private static int THUNDER_FADE_FLASH_TIMES;

	[NonSerialized]
	private static Color THUNDER_GROUND_FADE_FLASH_COLOR;

	[NonSerialized]
	private static float THUNDER_GROUND_FADE_FLASH_UP_TIME;

	[NonSerialized]
	private static float THUNDER_GROUND_FADE_FLASH_HOLD_TIME;

	[NonSerialized]
	private static float THUNDER_GROUND_FADE_FLASH_DOWN_TIME;

	[NonSerialized]
	private static int THUNDER_GROUND_FADE_FLASH_TIMES;

	/// <summary>
	/// Base stun span, which GetFireRate scales by an owner stat.
	/// </summary>
	[NonSerialized]
	private static float PER_STUN_TIME;

	public PlayerElectThunder(GameObject dynamicObjCarrier, int instantiatePosX, int instantiatePosZ, int direction, float attackValue, float retreatDistance, float attackRadius, BasicPlayer ownPlayer)
		: base(dynamicObjCarrier, _dynamicObjectType, instantiatePosX, instantiatePosZ, direction)
	{
		CAMERA_SHAKE_TIME = 0.2f;
		CAMERA_SHAKE_RANGE = 3f;
		_isToBeDestroyed = false;
		_attackValue = attackValue;
		_retreatDistance = retreatDistance;
		_attackRadius = attackRadius;
		_existTimeLeft = PER_THUNDER_EXIST_TIME;
		_fadeOutTimeLeft = PER_THUNDER_FADE_OUT_TIME;
		_thunderSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ElectThunderSound) as GameObject)).GetComponent(typeof(AudioSource));
		_thunderSound.loop = false;
		((MeshRenderer)_dynamicObjTransform.Find("LightSplashGround").transform.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		((MeshRenderer)_dynamicObjTransform.Find("LightGround").transform.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		((MeshRenderer)_dynamicObjTransform.Find("AshGround").transform.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		// Playback speed is the clip length divided by the lifetime, so the whole clip plays once
		// in PER_THUNDER_EXIST_TIME. For example, a 4-second clip gets speed 2 to fit into 2
		// seconds.
		_dynamicObjAnimation["WeaponThunderAni"].speed = _dynamicObjAnimation["WeaponThunderAni"].length / PER_THUNDER_EXIST_TIME;
		bool flag = _dynamicObjAnimation.Play("WeaponThunderAni");
		// The bolt's skinned mesh and the AshGround mesh each get their own Flasher, built with
		// the colour, up time and hold time set in the static constructor.
		_fadeFlasher = new Flasher((Renderer)((SkinnedMeshRenderer)_dynamicObjTransform.Find("BossThunderSkin").GetComponent(typeof(SkinnedMeshRenderer))), THUNDER_FADE_FLASH_COLOR, THUNDER_FADE_FLASH_UP_TIME, THUNDER_FADE_FLASH_HOLD_TIME, THUNDER_FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
		_groundFadeFlasher = new Flasher((Renderer)((MeshRenderer)_dynamicObjTransform.Find("AshGround").GetComponent(typeof(MeshRenderer))), THUNDER_GROUND_FADE_FLASH_COLOR, THUNDER_GROUND_FADE_FLASH_UP_TIME, THUNDER_GROUND_FADE_FLASH_HOLD_TIME, THUNDER_GROUND_FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
		_owner = ownPlayer;
		// The strike lands immediately on construction; UpdateState never scans for targets again.
		PlayStrike();
	}

	/// <summary>
	/// Runs before the first instance constructor, so the type id and the timings are set before
	/// the base call and the constructor read them.
	/// </summary>
	static PlayerElectThunder()
	{
		_dynamicObjectType = DynamicObjectData.ObjectIdEntry22;
		ThunderRange = 20f;
		ThunderHeight = 120f;
		PER_THUNDER_EXIST_TIME = 2f;
		PER_THUNDER_FADE_OUT_TIME = 1f;
		THUNDER_FADE_FLASH_COLOR = new Color(1f, 1f, 1f, 0f);
		THUNDER_FADE_FLASH_UP_TIME = 0.5f;
		THUNDER_FADE_FLASH_HOLD_TIME = 1f;
		THUNDER_FADE_FLASH_TIMES = 1;
		THUNDER_GROUND_FADE_FLASH_COLOR = new Color(1f, 1f, 1f, 0f);
		THUNDER_GROUND_FADE_FLASH_UP_TIME = 0.5f;
		THUNDER_GROUND_FADE_FLASH_HOLD_TIME = 1f;
		THUNDER_GROUND_FADE_FLASH_TIMES = 1;
		PER_STUN_TIME = 0.1f;
	}

	protected override void UpdateView()
	{
	}

	protected override void UpdateState()
	{
		// Speed 0 freezes the animation during action state; otherwise the constructor's speed is
		// restored each frame. The timers below keep counting in both cases.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			_dynamicObjAnimation["WeaponThunderAni"].speed = 0f;
		}
		else
		{
			_dynamicObjAnimation["WeaponThunderAni"].speed = _dynamicObjAnimation["WeaponThunderAni"].length / PER_THUNDER_EXIST_TIME;
		}
		// The timer stops decreasing once it is negative. At or below zero, the strike is marked
		// and the frame ends without ticking the flashers.
		if (!(_existTimeLeft < 0f))
		{
			_existTimeLeft -= Time.deltaTime;
		}
		if (_existTimeLeft <= 0f)
		{
			_isToBeDestroyed = true;
			return;
		}
		if (!(_fadeOutTimeLeft < 0f))
		{
			_fadeOutTimeLeft -= Time.deltaTime;
			// Runs only on the frame the fade timer first drops below zero, because later frames
			// skip the outer block. The IsFlashing check keeps a flash that is already running
			// from restarting.
			if (_fadeOutTimeLeft < 0f && !_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Start(THUNDER_FADE_FLASH_TIMES);
				_groundFadeFlasher.Start(THUNDER_GROUND_FADE_FLASH_TIMES);
			}
		}
		_fadeFlasher.Update();
		_groundFadeFlasher.Update();
	}

	protected virtual void ScanTargets()
	{
		List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_owner.IsSpecialType()), new int[2] { InteractiveManager.Tag01, InteractiveManager.Tag04 });
	}

	protected virtual void PlayStrike()
	{
		ScanTargets();
		MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		// The sound starts only when audio is not muted and it is not already playing.
		if (!AudioGeneralLogicV2.IsSoundMuted() && !_thunderSound.isPlaying)
		{
			_thunderSound.Play();
		}
	}

	public virtual void MarkForDestroy()
	{
		_isToBeDestroyed = true;
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Tick()
	{
		base.Tick();
	}

	public override void Kill()
	{
		MarkForDestroy();
	}

	public override void Release()
	{
		// Destroying the sound object is delayed by the clip length so that the thunder sound is
		// not cut off when the strike is released.
		UnityEngine.Object.Destroy(_thunderSound.gameObject, _thunderSound.clip.length);
		base.Release();
	}

	public override int GetReach()
	{
		return (int)_attackRadius;
	}

	public override float GetHeightValue()
	{
		return 1f;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		Vector3 position = attackTarget.GetPosition();
		// Knockback uses _retreatDistance along the angle from the strike to the target in the x-z
		// plane, in radians from Atan2; a target straight along +z gives π/2. The direction flag
		// is true when the target is at a smaller x.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, attackTarget.GetPosition().x - _dynamicObjTransform.position.x < 0f, true, _retreatDistance, Mathf.Atan2(position.z - _dynamicObjTransform.position.z, position.x - _dynamicObjTransform.position.x), 1, 4, 15, 2, 0, 1));
	}

	public virtual float GetFireRate()
	{
		// Stun time grows with the owner's stat. For example, with IMMOB_CNT_TIME_UP at 0.5 the
		// result is 0.1 × 1.5 = 0.15 seconds.
		return PER_STUN_TIME * (1f + _owner.IMMOB_CNT_TIME_UP.value);
	}

	public virtual float GetProjectileSpeed()
	{
		return _owner.IMMOB_DAMAGE_RATIO.value;
	}

	public virtual bool CanLaunch(float ratioPlus)
	{
		// Always true, unlike the bullet's chance roll.
		return true;
	}

	public override IComboChain GetNextCombo()
	{
		return _owner;
	}
}
