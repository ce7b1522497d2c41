using UnityEngine;
using Combat;

/// <summary>
/// The body blow of a flying NPC: while the player is within the radius of the NPC, the player
/// takes the clash attack, at most once per cooldown. The NPC builds it from its CLASH_ values,
/// calls _Update every frame and drops it when it despawns or dies.
/// </summary>
[System.Serializable]
public class ClashAttacker : IAttackerUnit, IAttackInfo
{
	private BaseFlyNPC _owner;
	private float _attackValue;
	private float _attackRadius;
	private float _cdTime;
	private float _cdTimeLeft;

	public ClashAttacker(BaseFlyNPC owner, float attackValue, float attackRadius, float cdTime)
	{
		_owner = owner;
		_attackValue = attackValue;
		_attackRadius = attackRadius;
		_cdTime = cdTime;
		_cdTimeLeft = 0;
	}

	public virtual void _Update()
	{
		if (_cdTimeLeft > 0)
		{
			_cdTimeLeft -= Time.deltaTime;
			return;
		}
		BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
		if (player == null || player.IsDead2()) return;
		// The distance is taken on the ground plane (x and z).
		Vector3 delta = player.GetPosition() - _owner.GetPosition();
		delta.y = 0;
		if (delta.magnitude > _attackRadius) return;
		InteractiveManager.ApplyInteraction(this, player, new int[] { InteractiveManager.Tag01 });
		_cdTimeLeft = _cdTime;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit target)
	{
		// The target is pushed away from the NPC, along the line between them.
		Vector3 from = _owner.GetPosition();
		Vector3 to = target.GetPosition();
		return DataLogicV2.ApplyAttackModifiers(new AttackData(_owner.GetNextCombo(), _attackValue, to.x < from.x, true, 0, Mathf.Atan2(to.z - from.z, to.x - from.x), 0, 0, 0));
	}

	public virtual int GetHitForce() { return _owner.GetHitForce(); }
	public virtual Vector3 GetPosition() { return _owner.GetPosition(); }
	public virtual int GetTouchRadius() { return _owner.GetTouchRadius(); }
	public virtual int GetRadius() { return _owner.GetRadius(); }
	public virtual int GetFaction() { return _owner.GetFaction(); }
	public virtual int GetBlockRadius() { return _owner.GetBlockRadius(); }
	public virtual int GetReach() { return _owner.GetReach(); }
	public virtual float GetHeightValue() { return _owner.GetHeightValue(); }
	public virtual int GetClass() { return _owner.GetClass(); }
	public virtual bool IsAlive() { return _owner.IsAlive(); }
	public virtual bool IsPlayer() { return _owner.IsPlayer(); }
}
