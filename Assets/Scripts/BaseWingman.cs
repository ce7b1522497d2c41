/*
 * Drives a companion unit that follows its owner, fires missiles at a chosen target, and can play
 * scripted show movements. Each frame UpdateState first pauses or resumes the shot sound and
 * refreshes the target through UpdateTarget. It then turns the unit, runs the flying/attacking
 * cycle that calls Shoot, and finally moves it with UpdateShowSequence (while show sequences are
 * on and _specialShowID is nonzero) or with UpdateFollow. Facing is stored in the sign of the
 * transform's x scale, and IsPlayer, Shoot and the show code read that sign back. Face expressions
 * are shown by rewriting four UVs of the skinned mesh.
 */
using System;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BaseWingman : BaseDynamicObject
{
	/// <summary>
	/// FLYING runs blinking and counts down the attack cooldown; ATTACKING plays the shot animation
	/// and returns to FLYING when its timer ends.
	/// </summary>
	[Serializable]
	public enum ANI_TYPE
	{
		FLYING,
		ATTACKING
	}

	protected AudioSource _shootSound;

	public int _wingmanID;

	protected BasicPlayer _playerOwner;

	/// <summary>
	/// Follow point in world space: the owner's position plus this wingman's REFIND_MOVETO_ADD
	/// offset, recomputed by RefreshMoveToPosition.
	/// </summary>
	private Vector3 _movetoPositon;

	private float _refindMovetoCD;

	[NonSerialized]
	private static float RefindMoveToDelay;

	/// <summary>
	/// Per-ID offsets from the owner, indexed by _wingmanID: x is a distance flipped by the owner's
	/// side, y is added to z. With three entries, IDs are limited to 0 to 2.
	/// </summary>
	private Vector2[] REFIND_MOVETO_ADD;

	/// <summary>
	/// Beyond this x-z distance from the follow point, UpdateFollow snaps to it instead of flying.
	/// </summary>
	private int MAX_MOV_DISTANCE;

	public IAttackerUnit _targetNPC;

	private float REFIND_TARGETNPC_CD;

	private float _findTargetTimeLeft;

	/// <summary>
	/// Planar velocity: x maps to world x, y maps to world z.
	/// </summary>
	private Vector2 _speedVector;

	/// <summary>
	/// Hysteresis flag: it turns false inside ArriveDistance (40) and turns true again only past
	/// LeaveDistance (100), so the unit does not flip between approaching and settling near the
	/// point.
	/// </summary>
	private bool _isOutOfCenter;

	private SafeFloat _attackCD;

	/// <summary>
	/// Shared timer: it counts the cooldown while FLYING and the animation time while ATTACKING.
	/// </summary>
	private float _attackTimeLeft;

	private SafeFloat _attackValue;

	private float RANDOM_CD;

	private float _nextRandomTime;

	private Vector2 _randomMoveSpeed;

	/// <summary>
	/// Height offset picked by RandomDrift; _currentHeight eases toward it and is added to the
	/// ground height in UpdateFollow.
	/// </summary>
	private float _randomHeight;

	private float _currentHeight;

	private bool _isToBeDestroyed;

	public bool _isEnable;

	/// <summary>
	/// Uniform scale set in the constructor; Enable restores it after Disable zeroes the scale.
	/// </summary>
	private float _orgionalScale;

	protected ShadowParticle _shadow;

	protected string FLY_ANI;

	protected string ATK_ANI;

	protected ANI_TYPE _nowANI_Type;

	protected bool _shooted;

	private BaseShurikenParticle _glowBall;

	/// <summary>
	/// Index of the four-vertex face block in the mesh UVs. SetFaceExpression writes UV slots
	/// FACE_UV_ID*4 to FACE_UV_ID*4+3, which is 32 to 35 for 8.
	/// </summary>
	private int FACE_UV_ID;

	/// <summary>
	/// FACE_NORMAL is never assigned, so it stays 0 and selects the first four FaceUVs entries.
	/// </summary>
	private int FACE_NORMAL;

	private int FACE_ATTACK;

	private int FACE_BLINK;

	private float _blinkTimeLeft;

	private bool _isBlinking;

	private Mesh _mesh;

	/// <summary>
	/// Blinks last 0.08 s and come 2.92 s apart, a 3 s cycle.
	/// </summary>
	[NonSerialized]
	private static float BlinkDuration = 0.08f;

	[NonSerialized]
	private static float BlinkInterval = 2.92f;

	[NonSerialized]
	public static bool UseShowSequence = true;

	/// <summary>
	/// Glow color per wingman ID, applied only while show sequences are on.
	/// </summary>
	[NonSerialized]
	public static Color[] GlowColors = new Color[3]
	{
		new Color(93f / 255f, 0.6f, 1f, 0.5019608f),
		new Color(159f / 255f, 93f / 255f, 1f, 0.5019608f),
		new Color(1f, 93f / 255f, 93f / 255f, 0.5019608f)
	};

	/// <summary>
	/// Destination used by UpdateShowSequence, set by the show methods.
	/// </summary>
	private Vector3 _specialTarget;

	public int _specialShowID;

	public int _timeStep;

	public int _specoialSpeed;

	/// <summary>
	/// Per-wingman script chosen in SetupShowSequence: parallel time, speed and position arrays of
	/// equal length, plus lists of step indexes that fire face and attack cues.
	/// </summary>
	private float[] _show_3_Time;

	private int[] _show_3_Speed;

	private Vector3[] _show_3_Pos;

	private int[] _show_3_Blink;

	private int[] _show_3_Shoot;

	/// <summary>
	/// Step i targets Show0Positions[i] (x mirrored by facing) at Show0Speeds[i] units per second
	/// until the show clock reaches Show0Times[i]. A speed of 0 holds the unit still for that step.
	/// </summary>
	[NonSerialized]
	private static float[] Show0Times = new float[14]
	{
		1.3f, 1.5f, 1.7f, 1.9f, 2.1f, 2.8f, 3.5f, 5.3f, 5.5f, 5.7f,
		5.9f, 6.1f, 6.8f, 7f
	};

	[NonSerialized]
	private static int[] Show0Speeds = new int[14]
	{
		300, 300, 300, 300, 300, 0, 800, 300, 300, 300,
		300, 300, 0, 800
	};

	[NonSerialized]
	private static Vector3[] Show0Positions = new Vector3[14]
	{
		new Vector3(100f, 70f, 0f),
		new Vector3(100f, 110f, 0f),
		new Vector3(100f, 70f, 0f),
		new Vector3(100f, 110f, 0f),
		new Vector3(100f, 70f, 0f),
		new Vector3(100f, 70f, 0f),
		new Vector3(500f, 70f, 0f),
		new Vector3(100f, 70f, 0f),
		new Vector3(100f, 110f, 0f),
		new Vector3(100f, 70f, 0f),
		new Vector3(100f, 110f, 0f),
		new Vector3(100f, 70f, 0f),
		new Vector3(100f, 70f, 0f),
		new Vector3(500f, 70f, 0f)
	};

	/// <summary>
	/// Step indexes: when one of these steps ends, ShowScriptedSequence fires the matching cue.
	/// </summary>
	[NonSerialized]
	private static int[] Show0Blinks = new int[2] { 6, 13 };

	[NonSerialized]
	private static int[] Show0Shoots = new int[2] { 5, 12 };

	[NonSerialized]
	private static float[] Show1Times = new float[8] { 1.3f, 5.32f, 5.52f, 5.72f, 5.92f, 6.12f, 6.82f, 7f };

	[NonSerialized]
	private static int[] Show1Speeds = new int[8] { 300, 300, 300, 300, 300, 300, 0, 800 };

	[NonSerialized]
	private static Vector3[] Show1Positions = new Vector3[8]
	{
		new Vector3(50f, 70f, -30f),
		new Vector3(50f, 70f, -30f),
		new Vector3(50f, 110f, -30f),
		new Vector3(50f, 70f, -30f),
		new Vector3(50f, 110f, -30f),
		new Vector3(50f, 70f, -30f),
		new Vector3(50f, 70f, -30f),
		new Vector3(450f, 70f, -30f)
	};

	[NonSerialized]
	private static int[] Show1Blinks = new int[1] { 7 };

	[NonSerialized]
	private static int[] Show1Shoots = new int[1] { 6 };

	[NonSerialized]
	private static float[] Show2Times = new float[8] { 1.3f, 5.38f, 5.58f, 5.78f, 5.98f, 6.18f, 6.88f, 7f };

	[NonSerialized]
	private static int[] Show2Speeds = new int[8] { 300, 300, 300, 300, 300, 300, 0, 800 };

	[NonSerialized]
	private static Vector3[] Show2Positions = new Vector3[8]
	{
		new Vector3(70f, 110f, 30f),
		new Vector3(70f, 110f, 30f),
		new Vector3(70f, 150f, 30f),
		new Vector3(70f, 110f, 30f),
		new Vector3(70f, 110f, 30f),
		new Vector3(70f, 110f, 30f),
		new Vector3(70f, 150f, 30f),
		new Vector3(470f, 110f, 30f)
	};

	[NonSerialized]
	private static int[] Show2Blinks = new int[1] { 7 };

	[NonSerialized]
	private static int[] Show2Shoots = new int[1] { 6 };

	[NonSerialized]
	private static int WingmanObjectId = DynamicObjectData.ObjectIdEntry35;

	[NonSerialized]
	public static int WingmanTierCount = 3;

	/// <summary>
	/// MaxSpeed caps approach speed in units per second; ArriveDistance and LeaveDistance bound the
	/// _isOutOfCenter hysteresis.
	/// </summary>
	[NonSerialized]
	private static float MaxSpeed = 400f;

	[NonSerialized]
	private static float ArriveDistance = 40f;

	[NonSerialized]
	private static float LeaveDistance = 100f;

	[NonSerialized]
	private static float AttackRandomDelay = 0.2f;

	/// <summary>
	/// Speed added away from the missile's spawn side on each shot.
	/// </summary>
	[NonSerialized]
	private static float RecoilSpeed = 500f;

	/// <summary>
	/// Length of the ATTACKING phase; the shot fires once the timer drops below 0.42, about 0.08 s
	/// in.
	/// </summary>
	[NonSerialized]
	protected static float AttackAnimationTime = 0.5f;

	[NonSerialized]
	private static string GlowBallPath = "Effect/PureParticle/GlowBall";

	/// <summary>
	/// Three expressions of four UV corners each: entries 0 to 3 match FACE_NORMAL, 4 to 7
	/// FACE_ATTACK and 8 to 11 FACE_BLINK.
	/// </summary>
	[NonSerialized]
	private static Vector2[] FaceUVs = new Vector2[12]
	{
		new Vector2(0.0078125f, 0.0390625f),
		new Vector2(0.5f, 0.3515625f),
		new Vector2(0.5f, 0.0390625f),
		new Vector2(0.0078125f, 0.3515625f),
		new Vector2(0.0078125f, 0.359375f),
		new Vector2(0.5f, 0.671875f),
		new Vector2(0.5f, 0.359375f),
		new Vector2(0.0078125f, 0.671875f),
		new Vector2(0.0078125f, 0.6796875f),
		new Vector2(0.5f, 0.9921875f),
		new Vector2(0.5f, 0.6796875f),
		new Vector2(0.0078125f, 0.9921875f)
	};

	/// <summary>
	/// The unit starts at the owner's x and z, cast to integers. Attack cooldown and damage come
	/// from the owner's arrays at this wingman's ID.
	/// </summary>
	public BaseWingman(GameObject fbxSkin, int orderInLayer, int wingmanID, BasicPlayer playerOwner)
		: base(fbxSkin, WingmanObjectId, (int)playerOwner.GetPosition().x, (int)playerOwner.GetPosition().z, orderInLayer)
	{
		REFIND_MOVETO_ADD = new Vector2[3]
		{
			new Vector2(100f, -30f),
			new Vector2(100f, 30f),
			new Vector2(130f, 0f)
		};
		MAX_MOV_DISTANCE = 1500;
		REFIND_TARGETNPC_CD = 0.25f;
		_speedVector = new Vector2(0f, 0f);
		_isOutOfCenter = true;
		RANDOM_CD = 2f;
		_randomMoveSpeed = new Vector2(0f, 0f);
		_isEnable = true;
		FACE_UV_ID = 8;
		FACE_ATTACK = 1;
		FACE_BLINK = 2;
		_blinkTimeLeft = 2.92f;
		_specoialSpeed = 300;
		_playerOwner = playerOwner;
		RefreshMoveToPosition();
		_wingmanID = wingmanID;
		_attackCD = new SafeFloat(playerOwner.AUTO_MISSLE_CD[_wingmanID]);
		_attackValue = new SafeFloat(playerOwner.AUTO_MISSLE_DAMAGE[_wingmanID]);
		_refindMovetoCD = RefindMoveToDelay;
		_isToBeDestroyed = false;
		_forceZY = false;
		// The first shot waits a full cooldown.
		_attackTimeLeft = _attackCD.value;
		// Scale becomes 80% of the prefab's z scale on all axes; FaceDirection later copies z into
		// x with a sign.
		_orgionalScale = _dynamicObjTransform.localScale.z * 0.8f;
		_dynamicObjTransform.localScale = Vector3.one * _orgionalScale;
		_nowANI_Type = ANI_TYPE.FLYING;
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform, 0.6f);
		InitVisuals();
		if (UseShowSequence)
		{
			SetupShowSequence();
		}
		// Each wingman creates its own audio object, which Release destroys after the clip length.
		_shootSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.WingmanFireSound) as GameObject)).GetComponent(typeof(AudioSource));
		_shootSound.loop = false;
	}

	/// <summary>
	/// Sets a looping fly animation and a one-shot attack animation, attaches the glow particle to
	/// the front hand bone when that bone exists, caches the skin mesh and shows the normal face.
	/// </summary>
	public virtual void InitVisuals()
	{
		FLY_ANI = "KiananFly";
		ATK_ANI = "KiananAttack";
		_dynamicObjAnimation[FLY_ANI].wrapMode = WrapMode.Loop;
		_dynamicObjAnimation[ATK_ANI].wrapMode = WrapMode.Once;
		Transform transform = _dynamicObjTransform.Find("BodyRoot/UpBody/FrontArm/FrontHand/FrontHand_J");
		// Without the hand bone, _glowBall stays null; Disable and Enable check for that.
		if ((bool)transform)
		{
			Vector3 position = transform.position;
			position.y += 20f;
			position.z += 1f;
			_glowBall = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.frd, position);
			_glowBall.GetTransform().parent = transform;
			if (UseShowSequence)
			{
				_glowBall.GetTransform().particleSystem.startColor = GlowColors[_wingmanID];
			}
		}
		_mesh = ((SkinnedMeshRenderer)_dynamicObjTransform.Find("Kianan_Skin").renderer).sharedMesh;
		SetFaceExpression(FACE_NORMAL);
	}

	public virtual void SetFaceExpression(int _faceID)
	{
		// Mesh.uv returns a copy, so the edited array must be assigned back for the change to
		// show.
		Vector2[] uv = _mesh.uv;
		for (int i = 0; i < 4; i++)
		{
			// Example: _faceID 2 copies FaceUVs 8 to 11 into UV slots 32 to 35.
			uv[FACE_UV_ID * 4 + i] = FaceUVs[_faceID * 4 + i];
		}
		_mesh.uv = uv;
	}

	protected override void UpdateView()
	{
	}

	/// <summary>
	/// true sets the x scale to +z and false to -z. IsPlayer treats a non-positive x scale as true,
	/// so a unit turned with false reports IsPlayer true.
	/// </summary>
	private void FaceDirection(bool _isLeft)
	{
		if (_isLeft)
		{
			Vector3 localScale = _dynamicObjTransform.localScale;
			localScale.x = _dynamicObjTransform.localScale.z;
			_dynamicObjTransform.localScale = localScale;
		}
		else
		{
			Vector3 localScale2 = _dynamicObjTransform.localScale;
			localScale2.x = 0f - _dynamicObjTransform.localScale.z;
			_dynamicObjTransform.localScale = localScale2;
		}
	}

	protected override void UpdateState()
	{
		// While the level is in action state the shot sound is paused. Afterwards, a clip paused
		// mid-play (time not zero) resumes unless sound is muted.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			if (_shootSound.isPlaying)
			{
				_shootSound.Pause();
			}
		}
		else if (_shootSound.time != 0f && !AudioGeneralLogicV2.IsSoundMuted() && !_shootSound.isPlaying)
		{
			_shootSound.Play();
		}
		// The target is refreshed before facing and attacking, so both use this frame's target.
		UpdateTarget();
		if (!RuntimeServices.EqualityOperator(_targetNPC, null))
		{
			// The argument is true when the target lies at greater x.
			FaceDirection(_dynamicObjTransform.position.x - _targetNPC.GetPosition().x < 0f);
		}
		else
		{
			// With no target, the argument is the opposite of the owner's IsPlayer result.
			FaceDirection(!_playerOwner.IsPlayer());
		}
		if (_isEnable)
		{
			_attackTimeLeft -= Time.deltaTime;
			switch (_nowANI_Type)
			{
			case ANI_TYPE.FLYING:
				UpdateBlink();
				if (_attackTimeLeft < 0f)
				{
					// When the cooldown ends with no target, the unit waits a fresh cooldown
					// instead of animating. Example: a cooldown of 1.5 gives a wait between 1.5
					// and 1.7 s.
					_attackTimeLeft = AttackAnimationTime;
					if (!RuntimeServices.EqualityOperator(_targetNPC, null))
					{
						_dynamicObjAnimation.Play(ATK_ANI);
						_nowANI_Type = ANI_TYPE.ATTACKING;
					}
					else
					{
						_attackTimeLeft = _attackCD.value + UnityEngine.Random.value * AttackRandomDelay;
					}
				}
				break;
			case ANI_TYPE.ATTACKING:
				// Fires once per attack when 0.42 s remain; _shooted blocks repeats until the
				// phase resets.
				if (_attackTimeLeft < 0.42f && !_shooted)
				{
					Shoot();
					_shooted = true;
					_glowBall.GetTransform().particleSystem.enableEmission = false;
					_glowBall.GetTransform().particleSystem.Clear();
					SetFaceExpression(FACE_ATTACK);
				}
				if (_attackTimeLeft < 0f)
				{
					_attackTimeLeft = _attackCD.value + UnityEngine.Random.value * AttackRandomDelay;
					_shooted = false;
					_glowBall.GetTransform().particleSystem.enableEmission = true;
					_dynamicObjAnimation.Play(FLY_ANI);
					_nowANI_Type = ANI_TYPE.FLYING;
					SetFaceExpression(FACE_NORMAL);
				}
				break;
			}
		}
		// Show movement replaces following only while a show ID is set.
		if (UseShowSequence && _specialShowID != 0)
		{
			UpdateShowSequence();
		}
		else
		{
			UpdateFollow();
		}
	}

	/// <summary>
	/// Alternates between the normal and blink faces; UpdateState calls it only while FLYING.
	/// </summary>
	private void UpdateBlink()
	{
		_blinkTimeLeft -= Time.deltaTime;
		if (_blinkTimeLeft <= 0f)
		{
			if (!_isBlinking)
			{
				SetFaceExpression(FACE_BLINK);
				_blinkTimeLeft = BlinkDuration;
				_isBlinking = true;
			}
			else
			{
				SetFaceExpression(FACE_NORMAL);
				_blinkTimeLeft = BlinkInterval;
				_isBlinking = false;
			}
		}
	}

	/// <summary>
	/// Steers toward the follow point on the x-z plane. Each frame it adds random drift and a
	/// 10-unit pull toward the point, shapes the speed, then eases the height.
	/// </summary>
	private void UpdateFollow()
	{
		if (!_isEnable)
		{
			return;
		}
		_refindMovetoCD -= Time.deltaTime;
		if (_refindMovetoCD < 0f)
		{
			_refindMovetoCD = RefindMoveToDelay;
			RefreshMoveToPosition();
		}
		Vector3 movetoPositon = _movetoPositon;
		float num = movetoPositon.x - _dynamicObjTransform.position.x;
		float num2 = movetoPositon.z - _dynamicObjTransform.position.z;
		// x-z distance to the follow point.
		float num3 = Mathf.Sqrt(num * num + num2 * num2);
		if (num3 > (float)MAX_MOV_DISTANCE)
		{
			SnapToMoveToPosition();
			return;
		}
		RandomDrift(num3);
		float magnitude = _speedVector.magnitude;
		_speedVector += new Vector2(num, num2).normalized * 10f;
		if (_isOutOfCenter)
		{
			if (num3 < ArriveDistance)
			{
				_isOutOfCenter = false;
			}
			if (_speedVector.magnitude > MaxSpeed)
			{
				// Over MaxSpeed the speed drops by 100 per frame rather than clamping, so 450
				// becomes 350.
				_speedVector = _speedVector.normalized * (_speedVector.magnitude - 100f);
			}
		}
		else
		{
			if (num3 > LeaveDistance)
			{
				_isOutOfCenter = true;
			}
			// Near the point the speed shrinks to 40 below its value before this frame's pull,
			// keeping the new direction. Beyond ArriveDistance it stays at 50 or more; inside it,
			// speeds of 20 or less stop.
			_speedVector = _speedVector.normalized * (magnitude - 40f);
			if (num3 > ArriveDistance)
			{
				if (_speedVector.magnitude < 50f)
				{
					_speedVector = _speedVector.normalized * 50f;
				}
			}
			else if (_speedVector.magnitude <= 20f)
			{
				_speedVector = Vector2.zero;
			}
		}
		Vector3 position = _dynamicObjTransform.position;
		position.x = _dynamicObjTransform.position.x + _speedVector.x * Time.deltaTime;
		_dynamicObjTransform.position = position;
		Vector3 position2 = _dynamicObjTransform.position;
		position2.z = _dynamicObjTransform.position.z + _speedVector.y * Time.deltaTime;
		_dynamicObjTransform.position = position2;
		// Keeps z within the level's lower and upper limits.
		if (_dynamicObjTransform.position.z > MonoBasicLevel.levelManager.GetUpperZ())
		{
			Vector3 position3 = _dynamicObjTransform.position;
			position3.z = MonoBasicLevel.levelManager.GetUpperZ();
			_dynamicObjTransform.position = position3;
		}
		else if (_dynamicObjTransform.position.z < MonoBasicLevel.levelManager.GetLowerZ())
		{
			Vector3 position4 = _dynamicObjTransform.position;
			position4.z = MonoBasicLevel.levelManager.GetLowerZ();
			_dynamicObjTransform.position = position4;
		}
		// Height error: target y is z times LevelConstants.FieldOfViewTangent plus the drift
		// height.
		float num8 = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + _currentHeight - _dynamicObjTransform.position.y;
		// Climbs or drops at 200 units/s and snaps only when within one frame's step. Example: at
		// 0.02 s per frame the step is 4, so an error of 10 moves 4 and an error of 3 snaps.
		if (!(Mathf.Abs(num8) < 200f * Time.deltaTime))
		{
			if (num8 > 0f)
			{
				Vector3 position5 = _dynamicObjTransform.position;
				position5.y = _dynamicObjTransform.position.y + 200f * Time.deltaTime;
				_dynamicObjTransform.position = position5;
			}
			else
			{
				Vector3 position6 = _dynamicObjTransform.position;
				position6.y = _dynamicObjTransform.position.y - 200f * Time.deltaTime;
				_dynamicObjTransform.position = position6;
			}
			return;
		}
		Vector3 position7 = _dynamicObjTransform.position;
		position7.y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + _currentHeight;
		_dynamicObjTransform.position = position7;
	}

	/// <summary>
	/// Combo chaining passes on to the owner.
	/// </summary>
	public override IComboChain GetNextCombo()
	{
		return _playerOwner;
	}

	public override void Release()
	{
		// The sound object outlives the wingman by one clip length, so a shot already playing can
		// finish.
		UnityEngine.Object.Destroy(_shootSound.gameObject, _shootSound.clip.length);
		_isToBeDestroyed = true;
		if (_shadow != null)
		{
			_shadow.MarkForDestruction();
			_shadow = null;
		}
		base.Release();
	}

	public override void Tick()
	{
		base.Tick();
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	/// <summary>
	/// Example: owner at x 200, z 50, IsPlayer true, wingman ID 1 gives x 300, z 80. For a
	/// non-player owner, x becomes 100.
	/// </summary>
	private void RefreshMoveToPosition()
	{
		_movetoPositon = _playerOwner.GetPosition();
		float x = _movetoPositon.x;
		float x2 = REFIND_MOVETO_ADD[_wingmanID].x;
		int num;
		if (_playerOwner.IsPlayer())
		{
			num = 1;
		}
		else
		{
			num = -1;
		}
		_movetoPositon.x = x + x2 * (float)num;
		_movetoPositon.z += REFIND_MOVETO_ADD[_wingmanID].y;
	}

	/// <summary>
	/// Sets only x and z; height is left to UpdateFollow.
	/// </summary>
	private void SnapToMoveToPosition()
	{
		Vector3 position = _dynamicObjTransform.position;
		position.x = _movetoPositon.x;
		_dynamicObjTransform.position = position;
		Vector3 position2 = _dynamicObjTransform.position;
		position2.z = _movetoPositon.z;
		_dynamicObjTransform.position = position2;
	}

	/// <summary>
	/// A zero scale after Disable also reads as true.
	/// </summary>
	public override bool IsPlayer()
	{
		return !(_dynamicObjTransform.localScale.x > 0f);
	}

	private void Shoot()
	{
		// num is -1 when IsPlayer is true, else 1. The missile spawns 15 units along num, and the
		// recoil adds -500*num to x speed, pushing the unit the other way.
		float num = ((!IsPlayer()) ? 1 : (-1));
		float num2 = (0f - RecoilSpeed) * num;
		_speedVector += new Vector2(num2, 0f);
		if (!AudioGeneralLogicV2.IsSoundMuted())
		{
			_shootSound.Play();
		}
		MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnAutomissle(_dynamicObjTransform.position.x + 15f * num, _dynamicObjTransform.position.z, _targetNPC, IsPlayer(), _attackValue.value, _playerOwner, _wingmanID);
	}

	private void UpdateTarget()
	{
		if (!MonoBasicLevel.levelManager.IsRunningState())
		{
			return;
		}
		_findTargetTimeLeft -= Time.deltaTime;
		if (_findTargetTimeLeft < 0f)
		{
			// In PvP the query depends on the owner's IsSpecialType; otherwise a single query is
			// used.
			_findTargetTimeLeft = REFIND_TARGETNPC_CD;
			if (MonoBasicLevel.levelManager.IsPvPLevel())
			{
				if (_playerOwner.IsSpecialType())
				{
					_targetNPC = MonoBasicLevel.levelManager.GetPlayerManager().__n77adfc95029e73b173f60e55();
				}
				else
				{
					_targetNPC = MonoBasicLevel.levelManager.GetPlayerManager().__nf299791cddd3d6664f667084();
				}
			}
			else
			{
				_targetNPC = MonoBasicLevel.levelManager.GetPlayerManager().__n4bf5122f344554c53bde2ebb();
			}
		}
		if (!RuntimeServices.EqualityOperator(null, _targetNPC))
		{
			// ShowScriptedSequence reads this stay time as its clock.
			_playerOwner.GetWingmanSkill()._ownerStayTime = 0;
			// A living target is kept by the returns below, unless it is a BaseNPC for which the
			// hashed check below holds.
			if (_targetNPC.IsAlive())
			{
				BaseNPC comp = _targetNPC as BaseNPC;
				if (comp == null)
				{
					return;
				}
				if (!comp.__n653b3bb3e18ef84d5b1e8ff9())
				{
					return;
				}
			}
			// Any target that passes the checks above is cleared at the end of the frame. The
			// owner's stay time is still reset whenever some target was found.
			_targetNPC = null;
		}
	}

	/// <summary>
	/// Every 1 to 2 s, picks a push of length 10 with both components non-negative and a height
	/// from -70 to 99, since the integer Range excludes its maximum. The push decays toward zero
	/// each frame and is added to speed, while height eases toward its pick.
	/// </summary>
	private void RandomDrift(float _distance)
	{
		_nextRandomTime -= Time.deltaTime;
		if (_nextRandomTime < 0f)
		{
			_nextRandomTime = RANDOM_CD - UnityEngine.Random.value;
			_randomMoveSpeed = new Vector2(UnityEngine.Random.value, UnityEngine.Random.value).normalized * 10f;
			_randomHeight = UnityEngine.Random.Range(-70, 100);
		}
		_randomMoveSpeed = Vector2.Lerp(_randomMoveSpeed, Vector2.zero, 1f * Time.deltaTime);
		_speedVector += _randomMoveSpeed;
		_currentHeight = Mathf.Lerp(_currentHeight, _randomHeight, 1f * Time.deltaTime);
	}

	/// <summary>
	/// Hides the unit by zero scale, removes the shadow, stops the glow and drops the target.
	/// Attacks and following stop because both check _isEnable.
	/// </summary>
	public virtual void Disable()
	{
		_isEnable = false;
		_dynamicObjTransform.localScale = Vector3.zero;
		if (_shadow != null)
		{
			_shadow.MarkForDestruction();
			_shadow = null;
		}
		if (_glowBall != null)
		{
			_glowBall.GetTransform().particleSystem.enableEmission = false;
		}
		_targetNPC = null;
	}

	/// <summary>
	/// Restores scale, shadow and glow, turns toward the target or the owner's side, and snaps to
	/// the follow point last computed.
	/// </summary>
	public virtual void Enable()
	{
		_isEnable = true;
		_dynamicObjTransform.localScale = Vector3.one * _orgionalScale;
		if (RuntimeServices.EqualityOperator(_shadow, null))
		{
			_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform, 0.6f);
		}
		if (_glowBall != null)
		{
			_glowBall.GetTransform().particleSystem.enableEmission = true;
		}
		if (!RuntimeServices.EqualityOperator(_targetNPC, null))
		{
			FaceDirection(_dynamicObjTransform.position.x - _targetNPC.GetPosition().x < 0f);
		}
		else
		{
			FaceDirection(!_playerOwner.IsPlayer());
		}
		SnapToMoveToPosition();
	}

	/// <summary>
	/// IDs outside 0 to 2 leave the show arrays unset.
	/// </summary>
	private void SetupShowSequence()
	{
		switch (_wingmanID)
		{
		case 0:
			_show_3_Time = Show0Times;
			_show_3_Speed = Show0Speeds;
			_show_3_Pos = Show0Positions;
			_show_3_Blink = Show0Blinks;
			_show_3_Shoot = Show0Shoots;
			break;
		case 1:
			_show_3_Time = Show1Times;
			_show_3_Speed = Show1Speeds;
			_show_3_Pos = Show1Positions;
			_show_3_Blink = Show1Blinks;
			_show_3_Shoot = Show1Shoots;
			break;
		case 2:
			_show_3_Time = Show2Times;
			_show_3_Speed = Show2Speeds;
			_show_3_Pos = Show2Positions;
			_show_3_Blink = Show2Blinks;
			_show_3_Shoot = Show2Shoots;
			break;
		}
	}

	/// <summary>
	/// Sets a target by show ID, then moves straight toward it at _specoialSpeed per second,
	/// snapping when within one frame's step. The iet ID leaves the unit where it is.
	/// </summary>
	private void UpdateShowSequence()
	{
		if (_specialShowID == WingmanPossiveSkill.iet)
		{
			return;
		}
		if (_specialShowID == WingmanPossiveSkill.ieu)
		{
			ShowOrbitForward();
		}
		else if (_specialShowID == WingmanPossiveSkill.iev)
		{
			ShowOrbitBackward();
		}
		else if (_specialShowID == WingmanPossiveSkill.iew)
		{
			ShowScriptedSequence();
		}
		Vector3 vector = _specialTarget - _dynamicObjTransform.position;
		if (vector.magnitude < (float)_specoialSpeed * Time.deltaTime)
		{
			_dynamicObjTransform.position = _specialTarget;
		}
		else
		{
			_dynamicObjTransform.position = _dynamicObjTransform.position + vector.normalized * _specoialSpeed * Time.deltaTime;
		}
	}

	private void ShowOrbitForward()
	{
		// The angle turns once every 2 s. The ID/3 offset spaces three wingmen 120 degrees apart
		// on a 100-unit circle around the owner; ID 1 at time 0 sits at 120 degrees.
		float num = Time.time * 0.5f + (float)_wingmanID * 1f / 3f;
		_specialTarget = _playerOwner.GetPosition() + Quaternion.Euler(0f, 360f * num % 360f, 0f) * Vector3.right * 100f;
		_specoialSpeed = 300;
	}

	private void ShowOrbitBackward()
	{
		// Same circle, turning the other way.
		float num = (0f - Time.time) * 0.5f + (float)_wingmanID * 1f / 3f;
		_specialTarget = _playerOwner.GetPosition() + Quaternion.Euler(0f, 360f * num % 360f, 0f) * Vector3.right * 100f;
		_specoialSpeed = 300;
	}

	private void ShowScriptedSequence()
	{
		// Show clock: the owner's stay time minus WingmanPossiveSkill.ies.
		float num = _playerOwner.GetWingmanSkill()._ownerStayTime - WingmanPossiveSkill.ies;
		float num2 = _show_3_Time[_timeStep];
		int num5;
		bool flag2;
		// Until the clock passes this step's time, the target is the step's offset from the owner,
		// with x mirrored (-1 when IsPlayer is true).
		if (num < num2)
		{
			_specoialSpeed = _show_3_Speed[_timeStep];
			_specialTarget = _playerOwner.GetPosition() + _show_3_Pos[_timeStep];
			float x = _playerOwner.GetPosition().x;
			float x2 = _show_3_Pos[_timeStep].x;
			int num3;
			if (IsPlayer())
			{
				num3 = -1;
			}
			else
			{
				num3 = 1;
			}
			_specialTarget.x = x + x2 * (float)num3;
		}
		else
		{
			// The last step never ends, so the unit holds its final target.
			if (_timeStep >= Extensions.get_length(_show_3_Time) - 1)
			{
				return;
			}
			int num4 = 0;
			bool flag = false;
			num4 = 0;
			while (num4 < Extensions.get_length(_show_3_Blink))
			{
				if (_show_3_Blink[num4] == _timeStep)
				{
					flag = true;
				}
				num4++;
			}
			// Steps listed in _show_3_Blink set the attack face when they end; other steps set the
			// normal face.
			if (flag)
			{
				SetFaceExpression(FACE_ATTACK);
			}
			else
			{
				SetFaceExpression(FACE_NORMAL);
			}
			flag2 = false;
			for (num5 = 0; num5 < _show_3_Blink.Length; num5++)
			{
				if (_show_3_Shoot[num5] == _timeStep)
				{
					flag2 = true;
				}
			}
			// A listed shoot step starts the regular ATTACKING phase, which UpdateState then plays
			// out as a normal attack.
			if (flag2)
			{
				_attackTimeLeft = AttackAnimationTime;
				_dynamicObjAnimation.Play(ATK_ANI);
				_nowANI_Type = ANI_TYPE.ATTACKING;
			}
			// One step advances per call, so a large clock jump moves through the steps one per
			// frame.
			_timeStep++;
		}
	}
}
