/*
 * Drives a two-stage liquid droplet. The first stage is a flying drop that starts with random
 * speed and scale, arcs under gravity, turns to face its travel and grows. The second stage is an
 * object made from another prefab, which takes the drop's place and size once the drop drops below
 * the floor line. The constructor creates both objects and parks them at z = MinCameraHeight, the
 * depth this code uses for inactive pieces. Activate starts the flight, Tick advances the flight
 * or counts down the floor stay, and IsFinished reports when the stay is over; Deactivate and
 * Dispose also park or destroy the floor-stage object.
 */
using System;
using UnityEngine;
[Serializable]
public class BaseLiquidParticle : BaseParticle
{
	/// <summary>
	/// Floor-stage object owned by this particle: created in the constructor and destroyed in
	/// Dispose.
	/// </summary>
	protected Transform _secondParticleTransform;
	/// <summary>
	/// Flight velocity in units per second; Tick adds ParticleData.Gravity to its y each frame.
	/// </summary>
	protected Vector3 _speed;
	/// <summary>
	/// Uniform x/y scale that the flying drop grows toward and then stops at.
	/// </summary>
	protected float _finalScale;
	/// <summary>
	/// Seconds of floor stay left; it only counts down while _secondState is set.
	/// </summary>
	protected float _leftTime;
	/// <summary>
	/// Set once the drop has landed and handed over to the floor-stage object.
	/// </summary>
	protected bool _secondState;
	public BaseLiquidParticle(Transform prefab, int typeId, int runtimeId, Transform secondPrefab) : base(prefab, typeId, runtimeId)
	{
		this._secondParticleTransform = (Transform)UnityEngine.Object.Instantiate(secondPrefab);
		int num = (int)GlobalVars.MinCameraHeight;
		Vector3 position = this._secondParticleTransform.position;
		position.z = (float)num;
		this._secondParticleTransform.position = position;
		// When all three global conditions hold, each listed blood clone has the main texture of
		// its named child renderer replaced by the asset at AltBloodTexturePath; names not listed
		// are left untouched.
		if (SPGeneralLogic.IsSinglePlayerV2() && !AudioGeneralLogicV2.IsBloodOff() && GlobalVars.DefaultRetryCount != GlobalVars.StateIndex10)
		{
			// Unity appends "(Clone)" to instantiated objects, and the name matches below depend
			// on that suffix.
			string name = this._particleTransform.name;
			if (name == "SingleBlood_01(Clone)")
			{
				this._particleTransform.transform.Find("SingleBlood_01_P").renderer.material.mainTexture = (AssetBundleDataV2.LoadAsset(ParticleData.AltBloodTexturePath) as Texture2D);
			}
			else
			{
				if (name == "SingleBlood_02(Clone)")
				{
					this._particleTransform.transform.Find("SingleBlood_02_P").renderer.material.mainTexture = (AssetBundleDataV2.LoadAsset(ParticleData.AltBloodTexturePath) as Texture2D);
				}
				else
				{
					if (name == "MeatBlood_01(Clone)")
					{
						this._particleTransform.transform.Find("MeatBlood_01_P").renderer.material.mainTexture = (AssetBundleDataV2.LoadAsset(ParticleData.AltBloodTexturePath) as Texture2D);
					}
				}
			}
			// The same swap for the floor-stage object, matched on its own clone name.
			string name2 = this._secondParticleTransform.name;
			if (name2 == "FloorBlood(Clone)")
			{
				this._secondParticleTransform.transform.Find("FloorBlood_01_P").renderer.material.mainTexture = (AssetBundleDataV2.LoadAsset(ParticleData.AltBloodTexturePath) as Texture2D);
			}
			else
			{
				if (name2 == "FloorMeatBlood(Clone)")
				{
					this._secondParticleTransform.transform.Find("FloorMeatBlood_01_P").renderer.material.mainTexture = (AssetBundleDataV2.LoadAsset(ParticleData.AltBloodTexturePath) as Texture2D);
				}
			}
		}
		this._speed = new Vector3(0f, 0f, 0f);
		this._finalScale = 1f;
		this._leftTime = 0f;
		this._secondState = false;
	}
	public override void Dispose()
	{
		UnityEngine.Object.Destroy(this._secondParticleTransform.gameObject);
		this._secondParticleTransform = null;
		base.Dispose();
	}
	public virtual void Activate(Vector3 position, bool flipX, int horizontalSpeedIndex, int verticalSpeedIndex)
	{
		base.Activate(position);
		// Each axis is drawn from its own range; the two indices select rows of ParticleData's
		// range tables and must be valid for them.
		this._speed = new Vector3(UnityEngine.Random.Range(ParticleData.HorizontalSpeedRanges[horizontalSpeedIndex].x, ParticleData.HorizontalSpeedRanges[horizontalSpeedIndex].y), UnityEngine.Random.Range(ParticleData.VerticalSpeedRanges[verticalSpeedIndex].x, ParticleData.VerticalSpeedRanges[verticalSpeedIndex].y), UnityEngine.Random.Range(ParticleData.DepthSpeedRange.x, ParticleData.DepthSpeedRange.y));
		// flipX mirrors only the horizontal velocity.
		if (flipX)
		{
			this._speed.x = -this._speed.x;
		}
		// One random start scale is written to both x and y. Tick depends on this, because it
		// grows from y but compares x.
		float num = UnityEngine.Random.Range(ParticleData.StartScaleRange.x, ParticleData.StartScaleRange.y);
		Vector3 localScale = this._particleTransform.localScale;
		localScale.y = num;
		this._particleTransform.localScale = localScale;
		Vector3 localScale2 = this._particleTransform.localScale;
		localScale2.x = num;
		this._particleTransform.localScale = localScale2;
		this._finalScale = UnityEngine.Random.Range(ParticleData.FinalScaleRange.x, ParticleData.FinalScaleRange.y);
		// Clearing the timer and the landed flag lets a reused particle fly again from the start.
		this._leftTime = 0f;
		this._secondState = false;
	}
	public override void Deactivate()
	{
		base.Deactivate();
		// The base only parks the flying drop, so the floor-stage object is parked here as well.
		int num = (int)GlobalVars.MinCameraHeight;
		Vector3 position = this._secondParticleTransform.position;
		position.z = (float)num;
		this._secondParticleTransform.position = position;
	}
	public override void Tick()
	{
		if (!this.IsActive())
		{
			return;
		}
		// While landed, each frame only counts down the stay and nothing moves.
		if (this._secondState && this._leftTime > 0f)
		{
			this._leftTime -= Time.deltaTime;
			return;
		}
		// The drop counts as landed once its y is below its depth times FieldOfViewTangent, so the
		// threshold scales with depth. Example: z 100 with a tangent of 0.5 lands at y < 50.
		if (this._particleTransform.position.y < this._particleTransform.position.z * LevelConstants.FieldOfViewTangent)
		{
			// Hand-over: the floor object takes the drop's position and current uniform scale, the
			// drop is parked, and the stay timer starts.
			this._secondParticleTransform.position = this._particleTransform.position;
			float scale = this._particleTransform.localScale.x;
			Vector3 secondScale = this._secondParticleTransform.localScale;
			secondScale.y = scale;
			this._secondParticleTransform.localScale = secondScale;
			Vector3 secondScale2 = this._secondParticleTransform.localScale;
			secondScale2.x = scale;
			this._secondParticleTransform.localScale = secondScale2;
			int num = (int)GlobalVars.MinCameraHeight;
			Vector3 position = this._particleTransform.position;
			position.z = (float)num;
			this._particleTransform.position = position;
			this._leftTime = ParticleData.FloorStayTime;
			this._secondState = true;
		}
		else
		{
			// Position moves with the old velocity first, then gravity updates y for the next
			// frame.
			this._particleTransform.position += this._speed * Time.deltaTime;
			this._speed.y = this._speed.y + ParticleData.Gravity * Time.deltaTime;
			Vector3 direction = new Vector3(this._speed.x, this._speed.y, 0f);
			// Vector3.Angle is unsigned (0 to 180), so the sign comes from the horizontal
			// direction. With speed (1, 1) the angle is 45 and z becomes -45; with (-1, 1) z
			// becomes +45.
			if (this._speed.x > 0f)
			{
				Vector3 localEulerAngles = this._particleTransform.localEulerAngles;
				localEulerAngles.z = -Vector3.Angle(Vector3.up, direction);
				this._particleTransform.localEulerAngles = localEulerAngles;
			}
			else
			{
				Vector3 localEulerAngles2 = this._particleTransform.localEulerAngles;
				localEulerAngles2.z = Vector3.Angle(Vector3.up, direction);
				this._particleTransform.localEulerAngles = localEulerAngles2;
			}
			// Growth adds ScaleGrowthRate per second to both axes and clamps at _finalScale.
			// Example: scale 0.5, rate 2 and a 0.1 s frame give 0.7, which a final scale of 0.6
			// cuts back to 0.6.
			if (this._particleTransform.localScale.x < this._finalScale)
			{
				float num5 = this._particleTransform.localScale.y + ParticleData.ScaleGrowthRate * Time.deltaTime;
				Vector3 localScale = this._particleTransform.localScale;
				localScale.y = num5;
				this._particleTransform.localScale = localScale;
				Vector3 localScale2 = this._particleTransform.localScale;
				localScale2.x = num5;
				this._particleTransform.localScale = localScale2;
				if (this._particleTransform.localScale.x >= this._finalScale)
				{
					float num8 = this._finalScale;
					Vector3 localScale3 = this._particleTransform.localScale;
					localScale3.y = num8;
					this._particleTransform.localScale = localScale3;
					Vector3 localScale4 = this._particleTransform.localScale;
					localScale4.x = num8;
					this._particleTransform.localScale = localScale4;
				}
			}
		}
	}
	public override bool IsFinished()
	{
		// Finished means active, landed, and stay timer used up; an inactive particle never
		// reports finished.
		return this.IsActive() && this._secondState && this._leftTime <= 0f;
	}
}
