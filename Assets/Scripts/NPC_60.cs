/*
 * Drives an NPC that alternates between digging in place and running to new spots. After BORN it
 * digs, and a hit, the end of the auto-run timer or the end of the escape timer sends it to RUN.
 * In RUN, MoveToGoal picks a spot 300 to 350 units to the side, away from its target or the
 * player, and walks there, returning to digging once within STOP_RANGE. Each non-fatal hit refills
 * the escape timer; if the timer runs out while digging, the NPC heads past the level edge. Damage
 * from hits also adds up toward periodic item drops.
 */
using Combat;
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class NPC_60 : BaseNPC
{
    public NPC_60(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
    	List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
    	: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
    }


protected int NPC_TYPE;

protected string RUN_ANI = "NPC_60Run";

protected string HIT_ANI = "NPC_60Hit";

protected string DIE_ANI = "NPC_60Die";

protected string BORN_ANI = "NPC_60Born";

protected string DIG_1_ANI = "NPC_60Dig1";

protected string RUN2DIG_1_ANI = "NPC_60Run2Dig1";

protected string DIG_2_ANI = "NPC_60Dig2";

protected string RUN2DIG_2_ANI = "NPC_60Run2Dig2";

protected float _flapEyeLeftTime;

protected float RANDOM_MIN_RANGE = 300f;

protected float RANDOM_MAX_RANGE = 350f;

protected float STOP_RANGE = 200f;

/// <summary>
/// Current run destination; a Z equal to GlobalVars.MinCameraHeight means no destination has been
/// picked.
/// </summary>
protected Vector3 _randomPosition;

/// <summary>
/// Seconds of digging left before escaping; counts down only in the dig state and is refilled to
/// ESCAPE_TIME_LEFT by each hit the NPC survives.
/// </summary>
protected float _escapeTimeLeft = 5f;

protected float ESCAPE_TIME_LEFT = 5f;

protected bool isEscaping;

/// <summary>
/// Dig time before running to a new spot, set at random on arrival in MoveToGoal. While it is still
/// at its default of 0, the first dig update switches to RUN.
/// </summary>
protected float _autoRunTimeLeft;

/// <summary>
/// Damage summed across hits; reaching DROP_GOOD_AFTER_HP_DECREASE_RATIO of max HP drops items and
/// clears the sum.
/// </summary>
protected float _dropHitAccumulate;

protected float DROP_GOOD_AFTER_HP_DECREASE_RATIO = 0.625f;

	/// <summary>
	/// State value for digging, used alongside the base BORN, RUN and STOP states.
	/// </summary>
	[NonSerialized] protected static int DigState = 4;

	[NonSerialized] protected static float MaxFlapEyeTime = 5f;

	[NonSerialized] protected static float EscapeTimeBase = 3f;

	/// <summary>
	/// Same run-speed scaling and additive hit overlay as the plain setup, plus a run-to-dig
	/// transition sped up to 1.4.
	/// </summary>
	public override void ConfigureAnimations()
	{
		_npcAnimation.wrapMode = WrapMode.Loop;
		AnimationState a = _npcAnimation[RUN_ANI];
		float b = MAX_NORMAL_MOVE_SPEED / _moveSpeed;
		float i;
		if (IsConfused())
		{
			i = CONFUSED_MOVE_SPEED_RATIO;
		}
		else
		{
			i = 1;
		}
		a.speed = b * i;
		_npcAnimation[RUN2DIG_1_ANI].speed = 1.4f;
		_npcAnimation[HIT_ANI].layer = 3;
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight = 1f;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed = 1f;
		_npcAnimation[DIE_ANI].speed = 1.2f;
		_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
	}

	/// <summary>
	/// When a is true the NPC skips BORN and starts digging. Setting the Z of _randomPosition to
	/// the marker makes the first MoveToGoal draw a fresh destination.
	/// </summary>
	protected override void ResetState(bool a)
	{
		_speedX = 0;
		_speedZ = 0;
		ConfigureAnimations();
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		if (!a)
		{
			_currentState = BORN_STATE;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
			PlayBornEffect();
		}
		else
		{
			_currentState = DigState;
		}
		_flapEyeLeftTime = UnityEngine.Random.value * MaxFlapEyeTime;
		_randomPosition = new UnityEngine.Vector3(0f, 0f, GlobalVars.MinCameraHeight);
	}

	protected override void __n7a53cc5deb60512f3dacacc7()
	{
		int a = _currentState;
		if (a == BORN_STATE)
		{
			_npcAnimation.CrossFade(BORN_ANI);
		}
		else if (a == RUN_STATE)
		{
			// All four dig clips are stopped, so none is left playing under the run clip.
			if (_npcAnimation.IsPlaying(RUN2DIG_1_ANI))
			{
				_npcAnimation.Stop(RUN2DIG_1_ANI);
			}
			if (_npcAnimation.IsPlaying(DIG_1_ANI))
			{
				_npcAnimation.Stop(DIG_1_ANI);
			}
			if (_npcAnimation.IsPlaying(RUN2DIG_2_ANI))
			{
				_npcAnimation.Stop(RUN2DIG_2_ANI);
			}
			if (_npcAnimation.IsPlaying(DIG_2_ANI))
			{
				_npcAnimation.Stop(DIG_2_ANI);
			}
			_npcAnimation.CrossFade(RUN_ANI);
			if (!(_flapEyeLeftTime < 0))
			{
				_flapEyeLeftTime -= UnityEngine.Time.deltaTime;
			}
			if (_onHit)
			{
				bool b = _npcAnimation.Play(HIT_ANI);
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
			}
			if (!(_flapEyeLeftTime >= 0))
			{
				_flapEyeLeftTime = UnityEngine.Random.value * MaxFlapEyeTime;
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
			}
		}
		else if (a == DigState)
		{
			if (!(_flapEyeLeftTime < 0))
			{
				_flapEyeLeftTime -= UnityEngine.Time.deltaTime;
			}
			if (!(_flapEyeLeftTime >= 0))
			{
				_flapEyeLeftTime = UnityEngine.Random.value * MaxFlapEyeTime;
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
			}
			// With more than two DIG_2 lengths of escape time left, it plays the run-to-dig
			// transition and queues DIG_1 after it, unless DIG_1 is already playing; closer to
			// escaping, it switches to DIG_2 at once.
			if (!(_escapeTimeLeft <= _npcAnimation[DIG_2_ANI].length * 2f))
			{
				if (!_npcAnimation.IsPlaying(DIG_1_ANI))
				{
					_npcAnimation.CrossFade(RUN2DIG_1_ANI);
					AnimationState b = _npcAnimation.CrossFadeQueued(DIG_1_ANI, 0.3f, QueueMode.CompleteOthers);
				}
			}
			else
			{
				_npcAnimation.CrossFade(DIG_2_ANI, 0f);
				// c counts completed DIG_2 loops. A time of 2.5 over a length of 1 gives 2, which
				// is even, so the X scale becomes minus the Z scale; the next loop flips it back,
				// mirroring the NPC every cycle.
				int c = (int)(_npcAnimation[DIG_2_ANI].time / _npcAnimation[DIG_2_ANI].length);
				if (c % 2 == 0)
				{
					Vector3 localScale = _npcTransform.localScale;
					localScale.x = 0f - _npcTransform.localScale.z;
					_npcTransform.localScale = localScale;
				}
				else
				{
					Vector3 localScale2 = _npcTransform.localScale;
					localScale2.x = _npcTransform.localScale.z;
					_npcTransform.localScale = localScale2;
				}
			}
		}
		else if (a == STOP_STATE)
		{
			if (!IsBusy())
			{
				_npcAnimation.Play(DIE_ANI);
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	protected override void UpdateState()
	{
		int a = _currentState;
		if (a == BORN_STATE)
		{
			if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE])
			{
				PlaySound(BORN_SOUND_INDEX);
			}
			_currentStateTimeLeft -= UnityEngine.Time.deltaTime;
			if (!(_currentStateTimeLeft > 0))
			{
				_currentState = DigState;
			}
		}
		else if (a == RUN_STATE)
		{
			UpdateRetreat();
			MoveToGoal();
		}
		else if (a == DigState)
		{
			_autoRunTimeLeft -= UnityEngine.Time.deltaTime;
			// A hit or an expired auto-run timer leaves digging for RUN, while the escape timer
			// still counts down in the same frame.
			if (_onHit || !(_autoRunTimeLeft >= 0))
			{
				_currentState = RUN_STATE;
			}
			// On expiry this sets isEscaping, which MoveToGoal reads to send the NPC past the
			// level edge.
			_escapeTimeLeft -= UnityEngine.Time.deltaTime;
			if (!(_escapeTimeLeft >= 0))
			{
				isEscaping = true;
				_currentState = RUN_STATE;
			}
		}
		else if (a == STOP_STATE)
		{
			UpdateDie();
			_currentStateTimeLeft -= UnityEngine.Time.deltaTime;
			if (!(_currentStateTimeLeft > NPCData.ShadowTotalBlur))
			{
				if (!_dieFlasher.IsFlashing())
				{
					_dieFlasher.Start(NPCData.ShadowSampleCount);
				}
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	protected virtual void MoveToGoal()
	{
		if (IsDisabled())
		{
			return;
		}
		// The reference point is the attack target, otherwise the player; the random spot is
		// placed on the side away from it.
		Vector3 a = default(Vector3);
		if (HasAttackTarget())
		{
			a = _attackTarget.GetPosition();
		}
		else
		{
			a = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		}
		int num = 0;
		float num2 = default(float);
		float num3 = default(float);
		float num4 = default(float);
		// MinCameraHeight in Z marks "no destination yet"; the loop keeps drawing a spot 300 to
		// 350 units to the side away from the target until no NPC is closer to it than its block
		// radius. If every draw is too close, this never ends.
		while (_randomPosition.z == GlobalVars.MinCameraHeight)
		{
			float num5 = UnityEngine.Random.Range(RANDOM_MIN_RANGE, RANDOM_MAX_RANGE);
			// A reference point to the right makes the offset negative, so the spot lies left of
			// the NPC, and the reverse holds for a point to the left.
			if (!(a.x <= _npcTransform.position.x))
			{
				num5 = 0f - num5;
			}
			float num6 = UnityEngine.Random.Range(MonoBasicLevel.levelManager.GetLowerZ(), MonoBasicLevel.levelManager.GetUpperZ());
			// Z is drawn between the level's lower and upper bounds, and Y follows it as Z times
			// FieldOfViewTangent.
			_randomPosition = new UnityEngine.Vector3(_npcTransform.position.x + num5, num6 * LevelConstants.FieldOfViewTangent, num6);
			// A spot beyond either horizontal bound is mirrored to the same distance on the other
			// side of the NPC.
			if (_randomPosition.x < MonoBasicLevel.levelManager.GetLeftX() || !(_randomPosition.x <= MonoBasicLevel.levelManager.GetRightX()))
			{
				_randomPosition.x = _npcTransform.position.x - num5;
			}
			List<IAttackerUnit> list = MonoBasicLevel.levelManager.GetAllObjects();
			num = 0;
			for (; num < list.Count; num++)
			{
				Vector3 vector = list[num].GetPosition();
				float num7 = (float)list[num].GetBlockRadius();
				num2 = vector.x - _randomPosition.x;
				num3 = vector.z - _randomPosition.z;
				num4 = UnityEngine.Mathf.Sqrt(num2 * num2 + num3 * num3);
				if (!(num4 >= num7))
				{
					// Resetting Z to the marker forces another draw; the loop also checks this NPC
					// itself, so its own block radius sets a minimum distance.
					_randomPosition.z = GlobalVars.MinCameraHeight;
				}
			}
		}
		// Escaping keeps the drawn Z but moves X two reference widths beyond the level edge on the
		// side away from the reference point.
		if (isEscaping)
		{
			if (!(a.x <= _npcTransform.position.x))
			{
				_randomPosition.x = MonoBasicLevel.levelManager.GetLeftX() - LevelConstants.ReferenceWidth * 2f;
			}
			else
			{
				_randomPosition.x = MonoBasicLevel.levelManager.GetRightX() + LevelConstants.ReferenceWidth * 2f;
			}
		}
		// Distance is measured in X and Z only. Within STOP_RANGE the destination is cleared and
		// digging resumes for a random time between NPC_60_Data.Pieces and NPC_60_Data.Sides.
		// Otherwise the NPC walks on, and a sheep buff replaces the stored destination with an
		// offset from its own position.
		if (!(UnityEngine.Vector2.Distance(new UnityEngine.Vector2(_npcTransform.position.x, _npcTransform.position.z), new UnityEngine.Vector2(_randomPosition.x, _randomPosition.z)) >= STOP_RANGE))
		{
			_randomPosition.z = GlobalVars.MinCameraHeight;
			_currentState = DigState;
			_autoRunTimeLeft = UnityEngine.Random.Range(NPC_60_Data.Pieces, NPC_60_Data.Sides);
		}
		else
		{
			if (HasSheepBuff())
			{
				_randomPosition = _npcTransform.position + _sheepPosition;
			}
			else if (IsDisabled())
			{
				_randomPosition = _npcTransform.position + _blindPosition;
			}
			CollisionManager.MoveNpcTowards(this, _randomPosition);
		}
	}

	/// <summary>
	/// A dead NPC ignores hits. If HP is still above zero after the base hit, b is added to the
	/// drop total and the escape timer is refilled. With a max HP of 800 the threshold is 500, so
	/// hits of 300 then 250 reach 550, drop items and reset the total to 0.
	/// </summary>
	protected override void ApplyHit(bool a, float b, int g, int i, int r, int w, int x, BasicPlayer y)
	{
		if (_HP.IsEmpty())
		{
			return;
		}
		base.ApplyHit(a, b, g, i, r, w, x, y);
		_npcAnimation[HIT_ANI].speed = 1f;
		if (!_HP.IsEmpty())
		{
			_dropHitAccumulate += b;
			if (!(_dropHitAccumulate < _HP.GetMax() * DROP_GOOD_AFTER_HP_DECREASE_RATIO))
			{
				DropItems(true);
				_dropHitAccumulate = 0f;
			}
			_escapeTimeLeft = ESCAPE_TIME_LEFT;
		}
	}

	/// <summary>
	/// Uses the same knockback scaling as a plain retreat, split along angle b in radians. Any
	/// living state, digging included, switches to RUN with the hit clip slowed to 0.3.
	/// </summary>
	public override void TakeDamage(int a, float b)
	{
		if (_HP.IsEmpty())
		{
			return;
		}
		a = (int)((float)a * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType())));
		if (_currentState != STOP_STATE)
		{
			_currentState = RUN_STATE;
			_retreatDistanceX += (float)a * UnityEngine.Mathf.Cos(b);
			_retreatDistanceZ += (float)a * UnityEngine.Mathf.Sin(b);
			_npcAnimation[HIT_ANI].speed = 0.3f;
		}
	}

	public virtual void OnTouchPlayer(BasicPlayer a, float b)
	{
	}
}
