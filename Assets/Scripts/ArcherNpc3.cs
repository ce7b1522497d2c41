/*
 * Overrides an archer's long-range attack step so that it looses a spread of fire arrows in one
 * volley. On the first frame of the attack it turns on a fire particle emitter under the arrow
 * bone. Once the timer passes the release point, it spawns NPC_240_Data.SpawnCount arrows, one of
 * them aimed straight and the others scattered at random on x and z. When the timer runs out, it
 * turns the emitter off, returns to RUN_STATE and starts the cooldown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class ArcherNpc3 : ArcherNpc2
{
	public ArcherNpc3(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
	{
	}

	/// <summary>
	/// Does nothing unless __n38b8bc5c86db41a80615b2f4() is true; in that case the attack timer
	/// does not run either.
	/// </summary>
	protected override void LongRangeAttackUpdate()
	{
		if (!this.__n38b8bc5c86db41a80615b2f4())
		{
			return;
		}
		
		Vector3 targetPosition = this._attackTarget.GetPosition();
		
		// Exact equality with the full interval marks the first frame of the attack, before any
		// subtraction, so this setup runs once.
		if (this._currentStateTimeLeft == STATE_TIME_INTERVAL[ArcherNpc2.LongRangeAttackStateId])
		{
			this._onLongRangeAttacking = true;
			
			this._arrowShooted = false;
			
			this._npcTransform.Find("NPC_10/UpBody/RightArm/RightHand/Arrow/Arrow 1/FireParticle").particleEmitter.emit = true;
		}
		
		this._currentStateTimeLeft = this._currentStateTimeLeft - UnityEngine.Time.deltaTime;
		
		// Arrows leave once the remaining time drops below this point. With an interval of 2 and
		// an ArrowReleaseRatio of 0.4, release comes when less than 1.2 seconds remain, that is
		// 0.8 seconds into the attack; _arrowShooted limits each attack to one volley.
		float releaseTime = STATE_TIME_INTERVAL[ArcherNpc2.LongRangeAttackStateId] * (1 - ArcherNpc2.ArrowReleaseRatio);
		
		if (this._currentStateTimeLeft >= releaseTime || this._arrowShooted)
		{
		}
		else
		{
			this._arrowShooted = true;
			
			for (int index = 0; index < NPC_240_Data.SpawnCount; ++index)
			{
				// The result of Random.Range is stored in an int for z, so the int overload is in
				// use and its bounds are ints. Each scatter magnitude is therefore a whole number
				// from ActiveVariant up to but not including MaxSpawnTotal, given a random sign.
				float offsetX = Mathf.Sign(UnityEngine.Random.value - 0.5f) * UnityEngine.Random.Range(NPC_240_Data.ActiveVariant, NPC_240_Data.MaxSpawnTotal);
				
				float offsetY = 0;
				
				float signZ = Mathf.Sign(UnityEngine.Random.value - 0.5f);
				
				int rangeZ = UnityEngine.Random.Range(NPC_240_Data.ActiveVariant, NPC_240_Data.MaxSpawnTotal);
				
				Vector3 offset = new Vector3(offsetX, offsetY, signZ * rangeZ);
				
				// The arrow at index 0 gets no scatter and aims at the aim point itself.
				offset = index != 0 ? offset : new Vector3(0f, 0f, 0f);
				
				// The sign of the x scale chooses which side of the archer the arrows spawn from
				// and which way the minimum range applies. The spawn height is
				// CREATE_FIRE_ARROW_SHIFT_VEC.y as an absolute value, not added to the archer's y.
				if (this._npcTransform.localScale.x <= 0)
				{
					// A target more than LongRangeMinDistance away on +x is aimed at directly; a
					// closer target gets a point exactly that far out instead. For example, with
					// the archer at x 0, a minimum of 100 and the target at x 40, the aim x is 100
					// plus scatter.
					if (this._attackTarget.GetPosition().x - this._npcTransform.position.x - ArcherNpc2.LongRangeMinDistance > 0)
					{
						MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArrow(
							this._npcTransform.position.x - CREATE_FIRE_ARROW_SHIFT_VEC.x, CREATE_FIRE_ARROW_SHIFT_VEC.y,
							this._npcTransform.position.z + CREATE_FIRE_ARROW_SHIFT_VEC.z, ARROW_START_ANGLE,
							(int) (targetPosition.x + offset.x),
							(int) (targetPosition.z + offset.z),
							_arrowPower, RETREAT_DISTANCE, this, _runtimeID);
					}
					else
					{
						MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArrow(
							this._npcTransform.position.x - CREATE_FIRE_ARROW_SHIFT_VEC.x, CREATE_FIRE_ARROW_SHIFT_VEC.y,
							this._npcTransform.position.z + CREATE_FIRE_ARROW_SHIFT_VEC.z, ARROW_START_ANGLE,
							(int) (this._npcTransform.position.x + ArcherNpc2.LongRangeMinDistance + offset.x),
							(int) (this._npcTransform.position.z + offset.z),
							_arrowPower, RETREAT_DISTANCE, this, _runtimeID);
					}
				}
				else
				{
					// Mirror case: a target more than LongRangeMinDistance away on -x is aimed at
					// directly; otherwise the aim x is the archer's x minus LongRangeMinDistance.
					if (this._attackTarget.GetPosition().x - this._npcTransform.position.x + ArcherNpc2.LongRangeMinDistance < 0)
					{
						MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArrow(
							this._npcTransform.position.x + CREATE_FIRE_ARROW_SHIFT_VEC.x, CREATE_FIRE_ARROW_SHIFT_VEC.y,
							this._npcTransform.position.z + CREATE_FIRE_ARROW_SHIFT_VEC.z, ARROW_START_ANGLE,
							(int) (targetPosition.x + offset.x),
							(int) (targetPosition.z + offset.z),
							_arrowPower, RETREAT_DISTANCE, this, _runtimeID);
					}
					else
					{
						MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArrow(
							this._npcTransform.position.x + CREATE_FIRE_ARROW_SHIFT_VEC.x, CREATE_FIRE_ARROW_SHIFT_VEC.y,
							this._npcTransform.position.z + CREATE_FIRE_ARROW_SHIFT_VEC.z, ARROW_START_ANGLE,
							(int) (this._npcTransform.position.x - ArcherNpc2.LongRangeMinDistance + offset.x),
							(int) (this._npcTransform.position.z + offset.z),
							_arrowPower, RETREAT_DISTANCE, this, _runtimeID);
					}
				}
			}
		}
		
		if (this._currentStateTimeLeft > 0)
		{
		}
		else
		{
			this._npcTransform.Find("NPC_10/UpBody/RightArm/RightHand/Arrow/Arrow 1/FireParticle").particleEmitter.emit = false;
			
			this._currentState = BaseNPC.RUN_STATE; // 此处进入 RUN_STATE 状态是为了检测玩家是否在可攻击范围，保证玩家在射箭的时候跑开了可以继续攻击而不会发呆
			
			this._currentStateTimeLeft = STATE_TIME_INTERVAL[BaseNPC.RUN_STATE];
			
			// The cooldown starts only when the attack ends, and _onLeaveLongRangeAttacking marks
			// that exit.
			this._longRangeAttackCDTimeLeft = ArcherNpc2.LongRangeAttackCooldown;
			
			this._onLeaveLongRangeAttacking = true;
		}
	}
}
