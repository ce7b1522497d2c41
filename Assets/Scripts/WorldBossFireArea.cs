/*
 * Fire patch placed at the current player's position, shifted along x by spawnDelta. It lives
 * WORLD_BOSS_FIRE_LIFE_TIME seconds and interacts with all objects tagged InteractiveManager.Tag01
 * every WORLD_BOSS_FIRE_ATTACK_CD seconds. UpdateState runs both timers and marks it for removal,
 * UpdateView fades it near the end, and GetAttackInfo supplies the 80-point hit that each
 * interaction applies.
 */
using System;
using UnityEngine;
using Combat;

/// <summary>
/// Fire the world boss drops ahead of the current player: it burns the players on it every attack
/// interval for a fixed time, fading over its last second.
/// </summary>
[Serializable]
public class WorldBossFireArea : BaseDynamicObject, IAttackInfo
{
	[NonSerialized] private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry51;

	[NonSerialized] private static float WORLD_BOSS_FIRE_ATTACK_VALUE = 80f;
	[NonSerialized] private static float WORLD_BOSS_FIRE_ATTACK_CD = 0.5f;
	[NonSerialized] private static float WORLD_BOSS_FIRE_LIFE_TIME = 6f;
	[NonSerialized] private static float WORLD_BOSS_FIRE_FADE_TIME = 1f;

	private bool _isToBeDestroyed;
	private float _existTimeLeft;
	private float _attackCD;
	private Flasher _fadeOutFlasher;

	public WorldBossFireArea(GameObject obj, int ownerID, int runtimeID, float spawnDelta)
		: base(obj, WorldBossFireArea.ObjectTypeId, (int)(MonoBasicLevel.levelManager.GetPlayer().GetPosition().x + spawnDelta), (int)MonoBasicLevel.levelManager.GetPlayer().GetPosition().z, runtimeID)
	{
		SetOwnerID(ownerID);
		_existTimeLeft = WORLD_BOSS_FIRE_LIFE_TIME;
		// Starting at zero makes the first UpdateState push the cooldown below zero, so the fire
		// hits on its first update instead of after half a second.
		_attackCD = 0;
		_isToBeDestroyed = false;
		_fadeOutFlasher = new Flasher(_dynamicObjTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, new Color(1f, 1f, 1f, 0.05f), WORLD_BOSS_FIRE_FADE_TIME, 0.1f, 0f, Flasher.ColorFlag);
	}

	protected override void UpdateView()
	{
		// The fade begins once less than one second of life is left; IsFlashing keeps it from
		// restarting on every frame while it runs.
		if (!(_existTimeLeft >= WORLD_BOSS_FIRE_FADE_TIME) && !_fadeOutFlasher.IsFlashing())
			_fadeOutFlasher.Start(1);
		_fadeOutFlasher.Update();
	}

	protected override void UpdateState()
	{
		_attackCD -= Time.deltaTime;
		if (_attackCD < 0)
		{
			_attackCD = WORLD_BOSS_FIRE_ATTACK_CD;
			InteractiveManager.InteractAllByTags(this, EntityData.hfs, new int[] { InteractiveManager.Tag01 });
		}
		// With a 6 s life and a 0.5 s cooldown, that comes to about a dozen hits before removal.
		_existTimeLeft -= Time.deltaTime;
		if (_existTimeLeft < 0)
			_isToBeDestroyed = true;
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override float GetHeightValue()
	{
		return 1f / 0.33f;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), WORLD_BOSS_FIRE_ATTACK_VALUE, attackTarget.IsPlayer(), false, 0, 0, 1, 3, 0, 2, 0, 1));
	}
}
