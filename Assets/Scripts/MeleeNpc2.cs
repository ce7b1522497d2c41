/*
 * Runs a walking melee enemy through spawn, chase, attack and death states, and handles its
 * reactions to hits. ResetState clears motion and retreat, sets up the clips and saves the first
 * material's render queue. It then either starts BORN_STATE with a spawn effect or, when resuming
 * a chase, goes straight to RUN_STATE. In RUN_STATE, UpdateState handles pending retreat, moves
 * toward a chosen destination through CollisionManager, and enters ATTACK_STATE when
 * CanStartAttack allows. __n7a53cc5deb60512f3dacacc7 picks the clip and face for each state, and
 * both per-state methods throw on an unknown state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MeleeNpc2 : BaseNPC
{
	protected int NPC_TYPE;
	protected string RUN_ANI;
	protected string HIT_ANI;
	protected string ATTACK_ANI;
	protected string DIE_ANI;
	protected string BORN_ANI;
	
	/// <summary>
	/// Render queue of the first material on the first child Renderer. ResetState captures it and
	/// UpdateState writes it back when BORN_STATE ends.
	/// </summary>
	private int _defaultRenderQueue;
	
	protected float _flapEyeLeftTime; // 当小于等于0时，需要转换闭眼效果，等下一次计算
	
	

	/// <summary>
	/// Passes every argument unchanged to BaseNPC.
	/// </summary>
	public MeleeNpc2(GameObject view, int arg1, int arg2, bool arg3, int arg4, List<int> list1, List<int> list2, List<int> list3, List<int> list4,
		List<int> list5, bool flag1, bool flag2, int arg5) : base(view, arg1, arg2, arg3, arg4, list1, list2, list3, list4, list5, flag1, flag2, arg5)
	{
		// Clip names follow the model: stem + action.
		RUN_ANI = ClipPrefix() + "Run";
		HIT_ANI = ClipPrefix() + "Hit";
		ATTACK_ANI = ClipPrefix() + "Attack";
		DIE_ANI = ClipPrefix() + "Die";
		BORN_ANI = ClipPrefix() + "Born";
	}
	
	#region 控制性函数
	
	/// <summary>
	/// Upper bound in seconds of the random blink delay; each delay falls between 0 and this value.
	/// </summary>
	[NonSerialized]
	protected static float FlapEyeInterval = 5f;
	
	public override void ConfigureAnimations()
	{
		this._npcAnimation.wrapMode = WrapMode.Loop;
		
		// Run clip speed is proportional to this enemy's move speed _moveSpeed, so the feet keep pace
		// with the ground. A zero _moveSpeed would make the speed infinite.
		this._npcAnimation[this.RUN_ANI].speed = BaseNPC.MAX_NORMAL_MOVE_SPEED / this._moveSpeed * ((!this.__n5ced918db4058273981bf7ae()) ? 1 : BaseNPC.SLOW_SPEED_RATIO);
		// The hit clip plays once on layer 3 in additive blend at full weight, so it is laid over
		// the run or attack clip instead of replacing it.
		this._npcAnimation[this.HIT_ANI].layer = 3;
		this._npcAnimation[this.HIT_ANI].blendMode = AnimationBlendMode.Additive;
		this._npcAnimation[this.HIT_ANI].weight = 1.0f;
		this._npcAnimation[this.HIT_ANI].wrapMode = WrapMode.Once;
		this._npcAnimation[this.HIT_ANI].speed = 1.0f;
		
		this._npcAnimation[this.DIE_ANI].speed = 1.2f;
		// ClampForever holds the last frame of the death and spawn clips instead of looping.
		this._npcAnimation[this.DIE_ANI].wrapMode = WrapMode.ClampForever;
		
		this._npcAnimation[this.BORN_ANI].wrapMode = WrapMode.ClampForever;
	}
	
	protected override void ResetState(bool fromChase)
	{
		this._speedX = 0;
		
		this._speedZ = 0;
		
		this.ConfigureAnimations();
		
		this._attackTimeLeft = 0;
		
		this._inCurrentAttack = false;
		
		// Saved before the state changes so that UpdateState can put it back once spawning ends.
		this._defaultRenderQueue = ((Renderer)this._npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		
		this._retreatDistanceX = 0;
		
		this._retreatDistanceZ = 0;
		
		// When resuming from a chase, the spawn state and its PlayBornEffect() call
		// are skipped, and chasing starts at once.
		if (!fromChase)
		{
			this._currentState = BaseNPC.BORN_STATE;
			
			this._currentStateTimeLeft = STATE_TIME_INTERVAL[BaseNPC.BORN_STATE];
			
			this.PlayBornEffect();
		}
		else
		{
			this._currentState = BaseNPC.RUN_STATE;
		}
		
		// Randomized so that several of these enemies do not blink in step.
		this._flapEyeLeftTime = UnityEngine.Random.value * MeleeNpc2.FlapEyeInterval;
	}
	
	protected override void __n7a53cc5deb60512f3dacacc7()
	{
		int state;
		
		state = this._currentState;
		
		if (state == BaseNPC.BORN_STATE)
		{
			this._npcAnimation.CrossFade(this.BORN_ANI);
		}
		else
			if (state == BaseNPC.RUN_STATE)
			{
				this._npcAnimation.CrossFade(this.RUN_ANI);
				
				// The countdown stops once it is below zero; the check further down then reseeds
				// it and shows the blink face.
				if (!(this._flapEyeLeftTime < 0))
					{
						this._flapEyeLeftTime = this._flapEyeLeftTime - UnityEngine.Time.deltaTime;
					}
				
				// _onHit lays the hit clip over the run clip and shows the hit face.
				if (this._onHit)
				{
					this._npcAnimation.Play(this.HIT_ANI);
					
					this._faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
				}
				
				if (this._flapEyeLeftTime >= 0)
				{
				}
				else
				{
					// 开始闭眼状态
					
					this._flapEyeLeftTime = UnityEngine.Random.value * MeleeNpc2.FlapEyeInterval;
					
					this._faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
				}
			}
			else
				if (state == BaseNPC.ATTACK_STATE)
				{
					// Fades into the attack clip over 0.1 seconds, quicker than CrossFade's
					// default fade length.
					this._npcAnimation.CrossFade(this.ATTACK_ANI, 0.1f);
				}
				else
					if (state == BaseNPC.DIE_STATE)
					{
						// When __n07589b8f4ca8f3637634d614() is true, the death clip and death
						// face are not started.
						if (this.__n07589b8f4ca8f3637634d614())
						{
						}
						else
						{
							// The replacement name stays in DIE_ANI, so any later
							// ConfigureAnimations call sets speed 1.2 and ClampForever on that
							// clip.
							if (this._notDieDramatically)
							{
								this.DIE_ANI = "NPC_20Die_2";
							}
							
							this._npcAnimation.Play(this.DIE_ANI);
							
							this._faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
						}
					}
					else
						throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	protected override void UpdateState()
	{
		int state;
		
		state = this._currentState;
		
		if (state == BaseNPC.BORN_STATE)
		{
			// Exact float equality holds only on the first frame, before the first subtraction, so
			// the spawn sound plays once.
			if (this._currentStateTimeLeft == STATE_TIME_INTERVAL[BaseNPC.BORN_STATE])
			{
				this.__n39cc92c170c478c2de707cba(BaseNPC.BORN_SOUND_INDEX);
			}
			
			this._currentStateTimeLeft = this._currentStateTimeLeft - UnityEngine.Time.deltaTime;
			
			if (this._currentStateTimeLeft > 0)
			{
			}
			else
			{
				((Renderer)this._npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = this._defaultRenderQueue;
				
				// Spawning ends on the first frame the timer reaches zero or below; the saved
				// render queue has just been written back.
				this._currentState = BaseNPC.RUN_STATE;
			}
		}
		else
			if (state == BaseNPC.RUN_STATE)
			{
				// Pending retreat is handled before the chase step and before the attack check in
				// the same frame.
				this.UpdateRetreat();
				
				this.ChaseTarget();
				
				// No attack starts while __ne46547bc05b1d4fd1cba7bae() or
				// __n94190f0fcbf8b25e62422658() is true; these are the same checks that make
				// ChaseTarget use _blindPosition or _sheepPosition.
				if (this.__ne46547bc05b1d4fd1cba7bae() || this.__n94190f0fcbf8b25e62422658())
				{
				}
				else
					if (this.CanStartAttack())
				{
					this._currentState = BaseNPC.ATTACK_STATE;
					
					// 清零重来
					this._currentStateTimeLeft = STATE_TIME_INTERVAL[BaseNPC.ATTACK_STATE];
				}
			}
			else
				if (state == BaseNPC.ATTACK_STATE)
				{
					this.AttackUpdate();
				}
				else
					if (state == BaseNPC.DIE_STATE)
				{
					this.UpdateDie();
					
					// The death timer counts down. Once it is at or below NPCData.ShadowTotalBlur,
					// the flasher starts once with NPCData.ShadowSampleCount, and the IsFlashing
					// check keeps it from restarting.
					this._currentStateTimeLeft = this._currentStateTimeLeft - UnityEngine.Time.deltaTime;
					
					if (this._currentStateTimeLeft > NPCData.ShadowTotalBlur)
					{
					}
					else
						if (!this._dieFlasher.IsFlashing())
					{
						this._dieFlasher.Start(NPCData.ShadowSampleCount);
					}
				}
				else
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Picks one destination and hands it to CollisionManager.MoveNpcTowards. The default is the
	/// current position, so the body stays put. __n38b8bc5c86db41a80615b2f4() selects the attack
	/// target; failing that, __n653b3bb3e18ef84d5b1e8ff9() selects the level's player.
	/// __n94190f0fcbf8b25e62422658() then replaces the destination with an offset by _sheepPosition
	/// and takes priority over __ne46547bc05b1d4fd1cba7bae() with _blindPosition. For example, with
	/// both true and _sheepPosition at (5, 0, 0), the destination is the current position plus (5,
	/// 0, 0).
	/// </summary>
	protected virtual void ChaseTarget()
	{
		if (this.__n86cf384458ee22739ac999ee())
		{
			return;
		}
		
		Vector3 destination = this._npcTransform.position;
		
		if (this.__n38b8bc5c86db41a80615b2f4())
		{
			destination = this._attackTarget.GetPosition();
		}
		else
			if (this.__n653b3bb3e18ef84d5b1e8ff9())
		{
			destination = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		}
		
		if (this.__n94190f0fcbf8b25e62422658())
		{
			destination = this._npcTransform.position + this._sheepPosition;
		}
		else
			if (this.__ne46547bc05b1d4fd1cba7bae())
		{
			destination = this._npcTransform.position + this._blindPosition;
		}
		
		CollisionManager.MoveNpcTowards(this, destination);
	}
	
	#endregion
	
	#region 覆写属性的函数
	
	/// <summary>
	/// Ignores hits once HP is empty. Otherwise it runs the base handling and restores the hit clip
	/// speed to 1.0, undoing the 0.3 that TakeDamage sets.
	/// </summary>
	protected override void ApplyHit(bool flag, float angle, int value1, int value2, int value3, int value4, int value5, BasicPlayer attacker)
	{
		if (this._HP.IsEmpty())
		{
		}
		else
		{
			base.ApplyHit(flag, angle, value1, value2, value3, value4, value5, attacker);
			
			this._npcAnimation[this.HIT_ANI].speed = 1.0f;
		}
	}
	
	public override void TakeDamage(int distance, float angle)
	{
		if (this._HP.IsEmpty())
		{
			return;
		}
		
		// Scales the knockback by two fixed ratios and a resistance looked up by design level and
		// __n5ed9f33e4b004682e03bed14(). The int cast truncates, so if the product is 0.35, a
		// distance of 100 becomes 35.
		distance = (int)(distance * (STRONG_RETREAT_RATIO * BaseNPC.HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), this.__n5ed9f33e4b004682e03bed14())));
		
		// During death the scaled distance is dropped. Otherwise the enemy returns to RUN_STATE,
		// any running attack is stopped, and the push is split by the angle in radians into
		// pending x and z retreat.
		if (this._currentState != BaseNPC.DIE_STATE)
		{
			this._currentState = BaseNPC.RUN_STATE;
			
			if (this._inCurrentAttack)
			{
				this._inCurrentAttack = false;
				
				this.StopAttack();
			}
			
			this._retreatDistanceX += distance * Mathf.Cos(angle);
			
			this._retreatDistanceZ += distance * Mathf.Sin(angle);
			
			this._npcAnimation[this.HIT_ANI].speed = 0.3f;
		}
	}
	
	/// <summary>
	/// Both members defer to BaseNPC unchanged.
	/// </summary>
	public override bool CanStartAttack() => base.CanStartAttack();
	
	public override void StopAttack() => base.StopAttack();
	
	#endregion
}
