/*
 * Runs a flying enemy's per-frame state machine and its reactions to hits. ResetState clears
 * motion and retreat, sets up the clips, saves the first material's render queue, starts
 * BORN_STATE with its full timer and lifts the body 240 units. UpdateState counts that timer down,
 * then restores the saved render queue and switches to RUN_STATE. In RUN_STATE,
 * FaceAndApproachTarget pins the body to the player target plus a mirrored offset.
 * __n7a53cc5deb60512f3dacacc7 picks the clip and face for the current state. ApplyHit and
 * TakeDamage do nothing once HP is empty; TakeDamage slows the hit clip to 0.3 and ApplyHit sets
 * it back to 1.0.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Enemy that hovers at a fixed offset beside its player target instead of walking. It handles
/// states BORN_STATE, RUN_STATE and DIE_STATE; any other state throws.
/// </summary>
[Serializable]
public class AirborneNpc : BaseNPC
{
	public AirborneNpc(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
	{
		// Clip names follow the model: stem + action.
		RUN_ANI = ClipPrefix() + "Run";
		HIT_ANI = ClipPrefix() + "Hit";
		DIE_ANI = ClipPrefix() + "Die";
		BORN_ANI = ClipPrefix() + "Born";
	}

	protected int NPC_TYPE;
	protected string RUN_ANI;
	protected string HIT_ANI;
	protected string DIE_ANI;
	protected string BORN_ANI;
	
	/// <summary>
	/// Render queue of the first material on the first child Renderer. ResetState captures it and
	/// UpdateState writes it back when BORN_STATE ends.
	/// </summary>
	private int _defaultRenderQueue;
	
	/// <summary>
	/// Seconds until the next blink face in RUN_STATE. Once it goes below zero it is reseeded to a
	/// random value between 0 and FlapEyeInterval.
	/// </summary>
	protected float _flapEyeLeftTime;
	
	#region 控制性函数
	
	/// <summary>
	/// Upper bound in seconds of the random blink delay; with 5, each delay falls between 0 and 5
	/// seconds.
	/// </summary>
	[NonSerialized]
	protected static float FlapEyeInterval = 5f;
	
	/// <summary>
	/// Sets playback options on the clips named in the constructor. ResetState calls it, so those
	/// clip names must exist on _npcAnimation by then.
	/// </summary>
	public override void ConfigureAnimations()
	{
		this._npcAnimation.wrapMode = WrapMode.Loop;
		
		// The run clip plays at triple speed, scaled further by BaseNPC.SLOW_SPEED_RATIO when
		// __n5ced918db4058273981bf7ae() is true.
		this._npcAnimation[this.RUN_ANI].speed = 3.0f * ((!this.__n5ced918db4058273981bf7ae()) ? 1 : BaseNPC.SLOW_SPEED_RATIO);
		// The hit clip plays once on layer 3 in additive blend at full weight, so it is laid over
		// the run clip instead of replacing it.
		this._npcAnimation[this.HIT_ANI].layer = 3;
		this._npcAnimation[this.HIT_ANI].blendMode = AnimationBlendMode.Additive;
		this._npcAnimation[this.HIT_ANI].weight = 1.0f;
		this._npcAnimation[this.HIT_ANI].wrapMode = WrapMode.Once;
		this._npcAnimation[this.HIT_ANI].speed = 1.0f;
		
		this._npcAnimation[this.DIE_ANI].speed = 1.2f;
		// ClampForever holds the last frame of the death and spawn clips instead of looping, so
		// the body keeps its final pose.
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
		
		this._currentState = BaseNPC.BORN_STATE;
		
		// The timer starts exactly at the interval. UpdateState compares against this value so
		// that it plays the spawn sound only on the first frame.
		this._currentStateTimeLeft = STATE_TIME_INTERVAL[BaseNPC.BORN_STATE];
		
		// Randomized so that several of these enemies do not blink in step.
		this._flapEyeLeftTime = UnityEngine.Random.value * AirborneNpc.FlapEyeInterval;
		
		// Lifts the body 240 units on y. Once in RUN_STATE, FaceAndApproachTarget overwrites the
		// position with the target's position plus offset.
		float raisedY = this._npcTransform.position.y + 240;
		
		Vector3 position = this._npcTransform.position;
		
		this._npcTransform.position = new Vector3(position.x, raisedY, position.z);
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
				
				// _onHit lays the hit clip over the run clip and shows the hit face; ClearHitFlag
				// sets the flag back to false.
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
					this._flapEyeLeftTime = UnityEngine.Random.value * AirborneNpc.FlapEyeInterval;
					
					this._faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
				}
			}
			else
				if (state == BaseNPC.DIE_STATE)
				{
					// Zeroes the z tilt of 10 or -10 degrees that FaceAndApproachTarget applies,
					// so the body dies upright.
					Vector3 angles = this._npcTransform.localEulerAngles;
					
					this._npcTransform.localEulerAngles = new Vector3(angles.x, angles.y, 0f);
					
					if (this.__n07589b8f4ca8f3637634d614())
					{
					}
					else
					{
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
				
				// Spawning ends on the first frame the timer reaches zero or below; the render
				// queue saved in ResetState has just been written back.
				this._currentState = BaseNPC.RUN_STATE;
			}
		}
		else
			if (state == BaseNPC.RUN_STATE)
			{
				this.FaceAndApproachTarget();
			}
			else
				if (state == BaseNPC.DIE_STATE)
				{
					// The death timer counts down. Once it is at or below NPCData.ShadowTotalBlur,
					// the flasher starts with NPCData.ShadowSampleCount, and the IsFlashing check
					// keeps it from restarting every frame.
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
	/// Snaps the position straight onto the target on each call instead of moving toward it step by
	/// step.
	/// </summary>
	protected virtual void FaceAndApproachTarget()
	{
		if (this.__n86cf384458ee22739ac999ee())
		{
			return;
		}
		
		// Only a BasicPlayer target is followed; a null target or any other kind leaves the body
		// where it is.
		BasicPlayer player = this._attackTarget as BasicPlayer;
		
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)player, (object)null))
		{
		}
		else
		{
			// Vector3 is a struct, so this is a copy of NPC_180_Data.CameraOffset, and flipping
			// its x below leaves the shared value unchanged.
			Vector3 offset = NPC_180_Data.CameraOffset;
			
			// When IsPlayer() is true, the offset's x is negated, the x scale becomes minus the z
			// scale, and the tilt is -10 degrees; otherwise the x scale equals the z scale and the
			// tilt is +10. For example, an offset of (30, 0, 0) with IsPlayer() true places the
			// body at the target's position plus (-30, 0, 0).
			if (player.IsPlayer())
			{
				offset.x = -offset.x;
				
				Vector3 scale = this._npcTransform.localScale;
				
				this._npcTransform.localScale = new Vector3(-scale.z, scale.y, scale.z);
				
				Vector3 angles = this._npcTransform.localEulerAngles;
				
				this._npcTransform.localEulerAngles = new Vector3(angles.x, angles.y, -10f);
			}
			else
			{
				Vector3 scale = this._npcTransform.localScale;
				
				this._npcTransform.localScale = new Vector3(scale.z, scale.y, scale.z);
				
				Vector3 angles = this._npcTransform.localEulerAngles;
				
				this._npcTransform.localEulerAngles = new Vector3(angles.x, angles.y, 10f);
			}
			
			this._npcTransform.position = player.GetPosition() + offset;
		}
	}
	
	#endregion
	
	#region 覆写属性的函数
	
	protected virtual void ClearHitFlag() => this._onHit = false;
	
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
		}
		else
		{
			// Scales the knockback by two fixed ratios and a resistance looked up by design level
			// and __n5ed9f33e4b004682e03bed14(). The int cast truncates, so if the product is
			// 0.35, a distance of 100 becomes 35.
			distance = (int)(distance * (STRONG_RETREAT_RATIO * BaseNPC.HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), this.__n5ed9f33e4b004682e03bed14())));
			
			// During death the scaled distance is dropped. Otherwise any running attack is
			// stopped, and the push is split by the angle in radians into pending x and z retreat;
			// an angle of 0 puts all of it on x.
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
	}
	
	#endregion
}
