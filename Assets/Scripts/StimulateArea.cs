/*
 * A timed buff zone around a player. The constructor finds two child circles, swaps their shaders,
 * builds one fade flasher per circle and starts the area animation. Each UpdateState re-runs a
 * tagged interaction over units matching the owner's class on a short cooldown, then counts down
 * the lifetime. Tick drives the fade-out flashers, and GetBaseDamage and GetBonusDamage hand out
 * the attack and speed boosts.
 */
using System;
using System.Collections.Generic;
using Combat;
using UnityEngine;

/// <summary>
/// Timed area around the owner's class that boosts allies every STIMULATE_CD seconds until
/// existTime runs out.
/// </summary>
[Serializable]
public class StimulateArea : BaseDynamicObject, IDamageStats
{
	[NonSerialized]
	private static int _dynamicObjectType;

	[NonSerialized]
	private static float STIMULATE_RADIUS;

	private bool _isToBeDestroyed;

	private float _existTimeLeft;

	private float _attackUp;

	private float _speedUp;

	private float _stimCD;

	/// <summary>
	/// Instance value, set to 0.05 s in the constructor; UpdateState resets _stimCD to it after
	/// each application.
	/// </summary>
	private float STIMULATE_CD;

	protected BasicPlayer _playerOwner;

	[NonSerialized]
	private static float _circleRotateSpeed;

	private Transform _circleTransform1;

	private Transform _circleTransform2;

	private Flasher _fadeOutFlasher1;

	private Flasher _fadeOutFlasher2;

	protected Color STIMULATE_FADE_FLASH_COLOR;

	protected float STIMULATE_FADE_FLASH_UP_TIME;

	protected float STIMULATE_FADE_FLASH_HOLD_TIME;

	protected float STIMULATE_FADE_FLASH_DOWN_TIME;

	protected int STIMULATE_FADE_FLASH_TIMES;

	public StimulateArea(GameObject dynamicObjCarrier, int instantiatePosX, int instantiatePosZ, int direction, float attackUp, float speedUp, float existTime, BasicPlayer owner)
		: base(dynamicObjCarrier, _dynamicObjectType, instantiatePosX, instantiatePosZ, direction)
	{
		STIMULATE_CD = 0.05f;
		STIMULATE_FADE_FLASH_COLOR = new Color(1f, 1f, 1f, 0.05f);
		STIMULATE_FADE_FLASH_UP_TIME = 1f;
		STIMULATE_FADE_FLASH_HOLD_TIME = 0.1f;
		STIMULATE_FADE_FLASH_TIMES = 1;
		_attackUp = attackUp;
		_speedUp = speedUp;
		_isToBeDestroyed = false;
		_existTimeLeft = existTime;
		_playerOwner = owner;
		_stimCD = 0f;
		// Both children must exist under the carrier: Transform.Find returns null for a missing
		// name, and the next lines would then throw.
		_circleTransform1 = _dynamicObjTransform.Find("Head");
		_circleTransform2 = _dynamicObjTransform.Find("Ground");
		_circleTransform1.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		_circleTransform2.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		// GetComponentInChildren also checks the circle transform itself, so the MeshRenderer may
		// sit on the circle or on any child.
		_fadeOutFlasher1 = new Flasher((Renderer)((MeshRenderer)_circleTransform1.GetComponentInChildren(typeof(MeshRenderer))), STIMULATE_FADE_FLASH_COLOR, STIMULATE_FADE_FLASH_UP_TIME, STIMULATE_FADE_FLASH_HOLD_TIME, STIMULATE_FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
		_fadeOutFlasher2 = new Flasher((Renderer)((MeshRenderer)_circleTransform2.GetComponentInChildren(typeof(MeshRenderer))), STIMULATE_FADE_FLASH_COLOR, STIMULATE_FADE_FLASH_UP_TIME, STIMULATE_FADE_FLASH_HOLD_TIME, STIMULATE_FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
		bool flag = _dynamicObjAnimation.Play("ViolentAni");
	}

	static StimulateArea()
	{
		_dynamicObjectType = DynamicObjectData.ObjectIdEntry21;
		STIMULATE_RADIUS = 220f;
	}

	protected override void UpdateView()
	{
		// Only the Head circle spins about its z axis, scaled by Time.deltaTime so the speed does
		// not depend on frame rate; the Ground circle stays fixed.
		float num = _circleTransform1.localEulerAngles.z + Time.deltaTime * _circleRotateSpeed;
		Vector3 localEulerAngles = _circleTransform1.localEulerAngles;
		float num2 = (localEulerAngles.z = num);
		Vector3 vector2 = (_circleTransform1.localEulerAngles = localEulerAngles);
	}

	protected override void UpdateState()
	{
		_stimCD -= Time.deltaTime;
		// The boost is re-applied about every 0.05 s instead of every frame; the first application
		// happens on the first update, because the cooldown starts at 0.
		if (_stimCD < 0f)
		{
			_stimCD = STIMULATE_CD;
			// Targets are filtered by the owner's GetClass value as the target type, with Tag26 as
			// the only interaction tag.
			List<IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, new int[1] { _playerOwner.GetClass() }, new int[1] { InteractiveManager.Tag26 });
		}
		// Lifetime is counted down after the boost check, so the expiring frame can still apply
		// one last boost. Example: existTime 3 gives roughly 60 applications at 0.05 s spacing.
		_existTimeLeft -= Time.deltaTime;
		if (_existTimeLeft < 0f)
		{
			// Nothing clears this flag again, so an expired area stays marked.
			_isToBeDestroyed = true;
		}
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Tick()
	{
		base.Tick();
		// The fade-out starts once less than STIMULATE_FADE_FLASH_UP_TIME (1 s) of life remains,
		// so it finishes as the area expires.
		if (!(_existTimeLeft >= STIMULATE_FADE_FLASH_UP_TIME) && !_fadeOutFlasher1.IsFlashing())
		{
			_fadeOutFlasher1.Start(STIMULATE_FADE_FLASH_TIMES);
		}
		_fadeOutFlasher1.Update();
		// Uses the same condition as the first flasher, so both circles start fading on the same
		// Tick.
		if (!(_existTimeLeft >= STIMULATE_FADE_FLASH_UP_TIME) && !_fadeOutFlasher2.IsFlashing())
		{
			_fadeOutFlasher2.Start(STIMULATE_FADE_FLASH_TIMES);
		}
		_fadeOutFlasher2.Update();
	}

	public override void Release()
	{
		base.Release();
	}

	public override int GetReach()
	{
		// 220 units, truncated to int.
		return (int)STIMULATE_RADIUS;
	}

	public override float GetHeightValue()
	{
		return 1f;
	}

	public override IComboChain GetNextCombo()
	{
		return _playerOwner;
	}

	/// <summary>
	/// Reuses the IDamageStats slots: base damage carries the attack boost and bonus damage carries
	/// the speed boost.
	/// </summary>
	public virtual float GetBaseDamage()
	{
		return _attackUp;
	}

	public virtual float GetBonusDamage()
	{
		return _speedUp;
	}
}
