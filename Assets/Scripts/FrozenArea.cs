/*
 * Each frame UpdateState counts the attack timer and the lifetime down. When the timer drops below
 * zero it strikes everything tagged Tag01 in the chosen target set, and once the lifetime runs out
 * it marks the area for destruction. UpdateView starts one Flasher pass on the particle renderer
 * when less than a second is left. GetAttackInfo builds the hit from the raw attack value, and
 * Release destroys the separately made particle object before the base release.
 */
using System;
using UnityEngine;
using Combat;

/// <summary>
/// Frozen ground an NPC leaves (or the level places with no owner): it hits what stands on it with
/// ice every attack interval and fades out over its last second.
/// </summary>
[Serializable]
public class FrozenArea : BaseDynamicObject, IAttackInfo
{
	[NonSerialized] private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry52;

	[NonSerialized] private static string ParticleEffectPath = "Effect/PureParticle/FrozenGroundParticle";

	private bool _isToBeDestroyed;
	private float _existTimeLeft;
	private float _attackValue;
	private float _attackCD;
	private float _frozenRange;

	protected BaseNPC _owner;
	protected GameObject _particleEffect;
	private Flasher _fadeOutFlasher;

	protected float FROZEN_ATTACK_CD;
	protected Color FROZEN_FADE_FLASH_COLOR;
	protected float FROZEN_FADE_FLASH_UP_TIME;
	protected float FROZEN_FADE_FLASH_HOLD_TIME;
	protected float FROZEN_FADE_FLASH_DOWN_TIME;
	protected int FROZEN_FADE_FLASH_TIMES;

	public FrozenArea(GameObject obj, int x, int z, int runtimeID, float attackValue, float lifeTime, float frozenRange, BaseNPC owner) : base(obj, FrozenArea.ObjectTypeId, x, z, runtimeID)
	{
		FROZEN_ATTACK_CD = 0.5f;
		FROZEN_FADE_FLASH_COLOR = new Color(0.8f, 0.9f, 1.0f, 0.05f);
		FROZEN_FADE_FLASH_UP_TIME = 1.0f;
		FROZEN_FADE_FLASH_HOLD_TIME = 0.1f;
		FROZEN_FADE_FLASH_TIMES = 1;

		_attackValue = attackValue;
		// Starting at 0 makes the first frame's decrement go negative, so the area strikes on its
		// opening frame.
		_attackCD = 0;
		_isToBeDestroyed = false;
		_existTimeLeft = lifeTime;
		_frozenRange = frozenRange;
		_owner = owner;

		_particleEffect = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(FrozenArea.ParticleEffectPath) as GameObject) as GameObject;
		_particleEffect.transform.position = _dynamicObjTransform.position;
		MonoBasicLevel.levelManager.GetParticleManager().SetRenderQueue(_particleEffect, ParticleData.fim);
		// The flasher drives the renderer found under the particle object, so the fade acts on the
		// particle, not on the carrier.
		_fadeOutFlasher = new Flasher(_particleEffect.GetComponentInChildren(typeof(Renderer)) as Renderer, FROZEN_FADE_FLASH_COLOR, FROZEN_FADE_FLASH_UP_TIME, FROZEN_FADE_FLASH_HOLD_TIME, FROZEN_FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
	}

	/// <summary>
	/// With a lifeTime of 3, the fade begins about 2 seconds in, once under 1 second is left.
	/// </summary>
	protected override void UpdateView()
	{
		// The ground fade starts once when the last second begins.
		if (!(_existTimeLeft >= FROZEN_FADE_FLASH_UP_TIME) && !_fadeOutFlasher.IsFlashing())
			_fadeOutFlasher.Start(FROZEN_FADE_FLASH_TIMES);
		_fadeOutFlasher.Update();
	}

	protected override void UpdateState()
	{
		_attackCD -= Time.deltaTime;
		if (_attackCD < 0)
		{
			_attackCD = FROZEN_ATTACK_CD;
			// Like the NPC fire: an owner's side decides who is hurt; with no owner the second set is
			// used.
			int[] targets = null;
			if (_owner != null && _owner.__n653b3bb3e18ef84d5b1e8ff9())
				targets = EntityData.hfs;
			else
				targets = EntityData.hfy;
			InteractiveManager.InteractAllByTags(this, targets, new int[] { InteractiveManager.Tag01 });
		}

		// The lifetime is counted down after the attack check, so on the frame it expires the area
		// can still strike once before it is marked.
		_existTimeLeft -= Time.deltaTime;
		if (_existTimeLeft < 0)
			_isToBeDestroyed = true;
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Release()
	{
		if (_particleEffect != null)
			UnityEngine.Object.Destroy(_particleEffect);
		base.Release();
	}

	public override int GetReach()
	{
		// The range is cut to a whole number, so 2.7 gives a reach of 2.
		return (int)_frozenRange;
	}

	public override float GetHeightValue()
	{
		return 1f / 0.33f;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, attackTarget.IsPlayer(), false, 0, 0, 1, 2, 0, 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		// The as cast gives null when there is no owner.
		return _owner as IComboChain;
	}
}
