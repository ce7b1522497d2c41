	/*
	 * Runs a timed bomb that counts down NPCData.ScaleS3 seconds while its animation and fade-in
	 * flashers play. It then explodes: it hits entities with the gzv tag, spawns a blast effect,
	 * shakes the camera, plays its sound and marks itself for destruction. GetAttackInfo makes
	 * damage fall off linearly with ground distance. The explosion sound lives on its own object,
	 * pauses during the action state and outlives the bomb by one clip length.
	 */
	using System;
	using UnityEngine;
	using Combat;

	[Serializable]
	public class NPCBomb : BaseDynamicObject, IAttackInfo
	{
		[NonSerialized] private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry11;

		private bool _isToBeDestroyed;
		private float _existTimeLeft;
		protected float CAMERA_SHAKE_TIME;
		protected float CAMERA_SHAKE_RANGE;

		protected AudioSource _explodeSound;
		protected Flasher _fadeFlasher;

		protected Flasher _groundFadeFlasher;

		[NonSerialized] protected static Color FlashColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		[NonSerialized] protected static Color FadeColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		[NonSerialized] protected static float FlashUpTime = 0.5f;
		/// <summary>
		/// The huge hold time keeps both flashers at full color for the bomb's whole life once the
		/// 0.5 s rise ends. FadeOutTime is left at its default 0 here.
		/// </summary>
		[NonSerialized] protected static float FlashHoldTime = 1000000000.0f;
		[NonSerialized] protected static float FadeOutTime;

		[NonSerialized] protected static int FlashTimes = 1;

		public NPCBomb(GameObject Obj, int MMID, int SCppID, int EnemyType) : base(Obj, NPCBomb.ObjectTypeId, MMID, SCppID, EnemyType)
		{
			CAMERA_SHAKE_TIME = 0.2f;
			CAMERA_SHAKE_RANGE = 3.0f;

			_isToBeDestroyed = false;

			_existTimeLeft = NPCData.ScaleS3;

			_explodeSound = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.NpcBombExplodeSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
			_explodeSound.loop = false;

			// Stretches the animation to the fuse: a 2 s clip with a 4 s fuse plays at speed 0.5
			// and ends as the bomb explodes.
			_dynamicObjAnimation["NPCBombAni"].speed = (_dynamicObjAnimation["NPCBombAni"].length / NPCData.ScaleS3);
			_dynamicObjAnimation.Play("NPCBombAni");

			_fadeFlasher = new Flasher(_dynamicObjTransform.Find("NPCBomb_Skin").renderer as SkinnedMeshRenderer, FlashColor, FlashUpTime, FlashHoldTime, FadeOutTime, Flasher.ColorFlag, FadeColor);

			(_dynamicObjTransform.Find("BombGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
			_groundFadeFlasher = new Flasher(_dynamicObjTransform.Find("BombGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer, FlashColor, FlashUpTime, FlashHoldTime, FadeOutTime, Flasher.ColorFlag, FadeColor);

			_fadeFlasher.Start(FlashTimes);
			_groundFadeFlasher.Start(FlashTimes);
		}


		protected override void UpdateView()
		{
			if (_fadeFlasher.IsFlashing())
			{
				_fadeFlasher.Update();
				_groundFadeFlasher.Update();
			}
		}

		protected virtual bool OnPlayerTouched(BasicPlayer target)
		{
			// The target argument goes unused; the hit goes to entities matching the gzv tag
			// through InteractiveManager.
			InteractiveManager.InteractAllByTags(this, new int[] { EntityData.gzv }, new int[] { InteractiveManager.Tag01 });
			return false;
		}

		protected virtual void Explode()
		{
			OnPlayerTouched(MonoBasicLevel.levelManager.GetPlayer());

			MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect(_dynamicObjTransform.position);
			MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);

			if (!AudioGeneralLogicV2.IsSoundMuted())
				_explodeSound.Play();

			_isToBeDestroyed = true;
		}

		protected override void UpdateState()
		{
			_existTimeLeft -= Time.deltaTime;

			if (_existTimeLeft < 0)
				Explode();

			// Pauses the sound during the action state. Once out of it, a nonzero play position
			// marks a paused clip, which resumes unless muted.
			if (MonoBasicLevel.levelManager.IsInActionState())
			{
				if (_explodeSound.isPlaying)
					_explodeSound.Pause();
			}
			else if (_explodeSound.time != 0)
			{
				if (!AudioGeneralLogicV2.IsSoundMuted())
					_explodeSound.Play();
			}
		}

		public override bool IsMarkedForDestroy()
		{
			return _isToBeDestroyed;
		}

		public override void Release()
		{
			// Delays destroying the sound object by the clip length so the explosion can play out
			// after the bomb is released.
			UnityEngine.Object.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
			base.Release();
		}

		public override int GetReach()
		{
			return (int)NPCData.RangeH160;
		}

		public override float GetHeightValue()
		{
			return 1f;
		}

		public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
		{
			Vector3 disPos = attackTarget.GetPosition();

			float distanceX = disPos.x - _dynamicObjTransform.position.x;
			float distanceZ = disPos.z - _dynamicObjTransform.position.z;

			float distance = Mathf.Sqrt(distanceX * distanceX + distanceZ * distanceZ);

			// Ratio is 1 at the bomb and 0 at or beyond NPCData.RangeH160: with a range of 200 and
			// a target 50 away it is 0.75.
			float ratio = 1 - distance / NPCData.RangeH160;
			ratio = ratio >= 0 ? ratio : 0;

			int currentLevel = MonoBasicLevel.levelManager.GetDesignLevelIndex();
			// Damage runs from the leash value at the edge to the aggro value at the centre: leash
			// 10, aggro 50 and ratio 0.75 give 40.
			float deltaValue = NPCData.GetLeashValue(currentLevel) + ratio * (NPCData.GetAggroValue(currentLevel) - NPCData.GetLeashValue(currentLevel));

			// The direction flag is true when the target lies left of the bomb.
			return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), deltaValue, attackTarget.GetPosition().x - _dynamicObjTransform.position.x < 0, true, 0, 0, 0, 0, 2, 2, 0, 1));
		}

		public override IComboChain GetNextCombo()
		{
			return MonoBasicLevel.levelManager.GetPlayerManager().__n83891d7fe85c33e52c8b4e58(_ownerID);
		}
	}
