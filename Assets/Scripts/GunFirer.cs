/*
 * Plays gun muzzle effects from child objects of one view: several core flash variants and a fire
 * ball at the muzzle, plus line tracers that fly along the shot. Fire places and starts a randomly
 * chosen core flash and the ball, launches tracers, and records the player's position.
 * UpdateEffects, called each frame, moves tracers and keeps the flash following the player for
 * CoreAnimationDuration. It parks each piece at z = MinCameraHeight when that piece's time runs
 * out. The _shooting flag keeps UpdateEffects idle from the moment everything has expired until
 * the next Fire.
 */
using System;
using UnityEngine;
[Serializable]
public class GunFirer
{
	/// <summary>
	/// Number of core flash variants in use, capped at PlayerData.MaxCoreFireTypes.
	/// </summary>
	private int _coreFireTypeNum;
	private GameObject _gunFireView;
	private Animation[] _coreFireAnimation;
	private Transform[] _coreFireTransform;
	/// <summary>
	/// Seconds since the last core flash started; compared against CoreAnimationDuration.
	/// </summary>
	private float _coreAniPlayedTime;
	/// <summary>
	/// Number of tracers in use, capped at PlayerData.MaxLineFires; the four tracer arrays below
	/// are parallel and sized to it.
	/// </summary>
	private int _lineFireNum;
	private Animation[] _lineFireAnimationList;
	private Transform[] _lineFireTransformList;
	private Vector3[] _lineEffectSpeedList;
	/// <summary>
	/// Remaining flight time per tracer; zero or less means the tracer is parked.
	/// </summary>
	private float[] _lineEffectLeftTimeList;
	private Animation _ballFireAnimation;
	private Transform _ballFireTransform;
	/// <summary>
	/// Zero-based index that the random core pick in PlayCoreFire must differ from.
	/// </summary>
	private int _lastTimeCoreFireType;
	private bool _shooting;
	/// <summary>
	/// Player position at the previous update, used to shift the flash by the player's movement.
	/// </summary>
	private Vector3 _playerLastPos;
	[NonSerialized]
	private static string AnimationName = "GunFire";
	[NonSerialized]
	private static float CoreAnimationDuration = 0.15f;
	[NonSerialized]
	private static int LineFireMinDistance = 200;
	[NonSerialized]
	private static int LineFireSpeed = 5000;
	public GunFirer(int coreFireTypeCount, GameObject gunFireView, int lineFireCount)
	{
		this._gunFireView = gunFireView;
		// If no view is passed in, one is instantiated from the asset at GunFireViewPath.
		if (this._gunFireView == null)
		{
			this._gunFireView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(PlayerData.GunFireViewPath) as GameObject);
		}
		this._coreFireTypeNum = Mathf.Min(coreFireTypeCount, PlayerData.MaxCoreFireTypes);
		this._coreFireAnimation = new Animation[this._coreFireTypeNum];
		this._coreFireTransform = new Transform[this._coreFireTypeNum];
		for (int i = 0; i < this._coreFireTypeNum; i++)
		{
			// Core children are looked up as Fire_01, Fire_02 and so on; a missing child leaves
			// both of its entries null.
			this._coreFireTransform[i] = this._gunFireView.transform.Find("Fire_" + (i + 1).ToString("00"));
			if (this._coreFireTransform[i])
			{
				this._coreFireAnimation[i] = this._coreFireTransform[i].animation;
			}
		}
		this._lineFireNum = Mathf.Min(lineFireCount, PlayerData.MaxLineFires);
		this._lineFireTransformList = new Transform[this._lineFireNum];
		this._lineFireAnimationList = new Animation[this._lineFireNum];
		this._lineEffectSpeedList = new Vector3[this._lineFireNum];
		this._lineEffectLeftTimeList = new float[this._lineFireNum];
		for (int i = 0; i < this._lineFireNum; i++)
		{
			// Tracers are named FireLine1, FireLine2 and so on, without zero padding.
			this._lineFireTransformList[i] = this._gunFireView.transform.Find("FireLine" + (i + 1).ToString("0"));
			if (this._lineFireTransformList[i])
			{
				this._lineFireAnimationList[i] = this._lineFireTransformList[i].animation;
			}
		}
		this._ballFireTransform = this._gunFireView.transform.Find("FireBall");
		if (this._ballFireTransform)
		{
			this._ballFireAnimation = this._ballFireTransform.animation;
		}
		this._lastTimeCoreFireType = 2;
		// Starts with every piece parked and no shot in progress.
		this.ResetPositions();
	}
	public virtual void ResetPositions()
	{
		int i = 0;
		while (i < this._lineFireNum)
		{
			int j = (int)GlobalVars.MinCameraHeight;
			Vector3 position = this._lineFireTransformList[i].position;
			position.z = (float)j;
			this._lineFireTransformList[i].position = position;
			this._lineEffectLeftTimeList[i] = 0f;
			i++;
		}
		// Tracers beyond the used count but within MaxLineFires are found by name and parked too,
		// so unused children of the view are also out of place.
		while (i < PlayerData.MaxLineFires)
		{
			int k = (int)GlobalVars.MinCameraHeight;
			Vector3 position2 = this._gunFireView.transform.Find("FireLine" + (i + 1)).position;
			position2.z = (float)k;
			this._gunFireView.transform.Find("FireLine" + (i + 1)).position = position2;
			i++;
		}
		int l = (int)GlobalVars.MinCameraHeight;
		Vector3 position3 = this._ballFireTransform.position;
		position3.z = (float)l;
		this._ballFireTransform.position = position3;
		for (i = 0; i < this._coreFireTypeNum; i++)
		{
			int j = (int)GlobalVars.MinCameraHeight;
			Vector3 position4 = this._coreFireTransform[i].position;
			position4.z = (float)j;
			this._coreFireTransform[i].position = position4;
		}
		// Clearing the timer and flag makes UpdateEffects return at once until Fire is called.
		this._coreAniPlayedTime = 0f;
		this._shooting = false;
	}
	/// <summary>
	/// The three arrays must hold at least one entry per tracer in use.
	/// </summary>
	public virtual void Fire(float x, float y, float z, float[] lineLengths, float[] lineAngles, Vector3[] lineDirections, bool facingRight)
	{
		this._shooting = true;
		this.PlayCoreFire(x, y, z, facingRight);
		for (int index = 0; index < this._lineFireNum; index++)
		{
			this.PlayLineFire(index, x, y, z, lineLengths[index], lineAngles[index], lineDirections[index]);
		}
		this._playerLastPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
	}
	/// <summary>
	/// Launches only tracer 0.
	/// </summary>
	public virtual void Fire(float x, float y, float z, float lineLength, float lineAngle, Vector3 lineDirection, bool facingRight)
	{
		this._shooting = true;
		this.PlayCoreFire(x, y, z, facingRight);
		this.PlayLineFire(0, x, y, z, lineLength, lineAngle, lineDirection);
		this._playerLastPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
	}
	/// <summary>
	/// Core flash and ball only, with no tracers.
	/// </summary>
	public virtual void Fire(float x, float y, float z, bool facingRight)
	{
		this._shooting = true;
		this.PlayCoreFire(x, y, z, facingRight);
		this._playerLastPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
	}
	public virtual void UpdateEffects()
	{
		if (!this._shooting)
		{
			return;
		}
		int i = 0;
		while (i < this._lineFireNum)
		{
			// Each tracer either keeps flying at its stored velocity or, once its time is used up,
			// is parked.
			this._lineEffectLeftTimeList[i] -= Time.deltaTime;
			if (this._lineEffectLeftTimeList[i] > 0f)
			{
				this._lineFireTransformList[i].position += this._lineEffectSpeedList[i] * Time.deltaTime;
			}
			else
			{
				int hiddenZ = (int)GlobalVars.MinCameraHeight;
				Vector3 position = this._lineFireTransformList[i].position;
				position.z = (float)hiddenZ;
				this._lineFireTransformList[i].position = position;
			}
			i++;
		}
		this._coreAniPlayedTime += Time.deltaTime;
		// After the flash duration, the ball and every core variant are parked. Until then, they
		// are shifted by the player's movement since the last frame so the flash stays with the
		// gun.
		if (this._coreAniPlayedTime >= GunFirer.CoreAnimationDuration)
		{
			int ballHiddenZ = (int)GlobalVars.MinCameraHeight;
			Vector3 position2 = this._ballFireTransform.position;
			position2.z = (float)ballHiddenZ;
			this._ballFireTransform.position = position2;
			for (i = 0; i < this._coreFireTypeNum; i++)
			{
				int coreHiddenZ = (int)GlobalVars.MinCameraHeight;
				Vector3 position3 = this._coreFireTransform[i].position;
				position3.z = (float)coreHiddenZ;
				this._coreFireTransform[i].position = position3;
			}
		}
		else
		{
			Vector3 vector = MonoBasicLevel.levelManager.GetPlayer().GetPosition() - this._playerLastPos;
			this._ballFireTransform.position += vector;
			for (int j = 0; j < this._coreFireTypeNum; j++)
			{
				this._coreFireTransform[j].position += vector;
			}
			this._playerLastPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		}
		// Shooting ends only when no tracer has time left and the flash duration has passed.
		bool allLinesDone = true;
		i = 0;
		while (i < this._lineFireNum)
		{
			if (this._lineEffectLeftTimeList[i] > 0f)
			{
				allLinesDone = false;
				break;
			}
			i++;
		}
		if (allLinesDone && this._coreAniPlayedTime >= GunFirer.CoreAnimationDuration)
		{
			this._shooting = false;
		}
	}
	private void PlayLineFire(int index, float x, float y, float z, float length, float angle, Vector3 direction)
	{
		// Example: length 1200 gives a flight time of (1200 - 200) / 5000 = 0.2 s at 5000 units
		// per second, covering 1000 units. A length of 200 or less shows no tracer.
		float minDistance = (float)GunFirer.LineFireMinDistance;
		float absLength = Mathf.Abs(length);
		if (minDistance >= absLength)
		{
			return;
		}
		Vector3 localScale = this._lineFireTransformList[index].localScale;
		// The x scale is set to the negative of the z scale, mirroring the tracer horizontally.
		localScale.x = -localScale.z;
		this._lineFireTransformList[index].localScale = localScale;
		this._lineFireTransformList[index].position = new Vector3(x, y, z);
		// angle is in radians; 57.29578 is 180 / pi.
		float degrees = angle * 57.29578f;
		Vector3 localEulerAngles = this._lineFireTransformList[index].localEulerAngles;
		localEulerAngles.z = degrees;
		this._lineFireTransformList[index].localEulerAngles = localEulerAngles;
		this._lineEffectSpeedList[index] = (float)GunFirer.LineFireSpeed * direction.normalized;
		this._lineEffectLeftTimeList[index] = (Mathf.Abs(length) - (float)GunFirer.LineFireMinDistance) / (float)GunFirer.LineFireSpeed;
	}
	private void PlayCoreFire(float x, float y, float z, bool facingRight)
	{
		// Draws random indices until one differs from _lastTimeCoreFireType. Random.value can
		// return exactly 1, which would give the out-of-range index _coreFireTypeNum, so that case
		// is pulled back to the last index.
		int num = this._lastTimeCoreFireType;
		while (num == this._lastTimeCoreFireType)
		{
			num = (int)(UnityEngine.Random.value * (float)this._coreFireTypeNum);
			if (num == this._coreFireTypeNum)
			{
				num--;
			}
		}
		// num becomes 1-based here, hence the num - 1 indexing below.
		num++;
		// Facing sets the x scale to +z or -z, flipping both the flash and the ball horizontally.
		if (facingRight)
		{
			Vector3 localScale = this._coreFireTransform[num - 1].localScale;
			localScale.x = localScale.z;
			this._coreFireTransform[num - 1].localScale = localScale;
			Vector3 localScale2 = this._ballFireTransform.localScale;
			localScale2.x = localScale2.z;
			this._ballFireTransform.localScale = localScale2;
		}
		else
		{
			Vector3 localScale3 = this._coreFireTransform[num - 1].localScale;
			localScale3.x = -localScale3.z;
			this._coreFireTransform[num - 1].localScale = localScale3;
			Vector3 localScale4 = this._ballFireTransform.localScale;
			localScale4.x = -localScale4.z;
			this._ballFireTransform.localScale = localScale4;
		}
		this._coreFireTransform[num - 1].position = new Vector3(x, y, z);
		this._ballFireTransform.position = new Vector3(x, y, z);
		// Stopping a playing animation first makes each shot restart the flash from its beginning.
		if (this._coreFireAnimation[num - 1].isPlaying)
		{
			this._coreFireAnimation[num - 1].Stop();
		}
		this._coreFireAnimation[num - 1].Play(GunFirer.AnimationName);
		if (this._ballFireAnimation.isPlaying)
		{
			this._ballFireAnimation.Stop();
		}
		this._ballFireAnimation.Play(GunFirer.AnimationName);
		// Restarts the flash timer that UpdateEffects checks.
		this._coreAniPlayedTime = 0f;
	}
}
