using System;
using System.Collections.Generic;
using UnityEngine;
using Combat;


	[Serializable]
	public class NPCAutomatic : BaseDynamicObject, IHitInfoProvider, IAttackInfo, IAttackTrigger, IAttackValidator
	{
		[NonSerialized] protected static int ObjectTypeId;

		protected bool _isToBeDestroyed;

		protected ShadowParticle _shadow;

		protected IHitInfoProvider _attackTarget;
		protected float _speedX;
		protected float _speedZ;

		protected float _attackValue;

		protected float _playedTime;
		protected int _currentAniID;	//0~BORN_ANI, 1~FLY_ANI/RUN_ANI, 2~HIT_ANI, not used here

		protected Flasher _hitFlasher;	//The Flasher for monster get hurt

		protected BoundedResource _HP;

		protected List<GameObject> _continuesHurtFlyText;
		protected int CONTINUES_FLY_TEXT_DISTANCE; //The distance between two continues damage text

		[NonSerialized] public static float FlashHoldTime;
		[NonSerialized] public static float FlashDownTime;

		protected Flasher _flasher; //the Flasher belongs to the monster itself, control the invisibility of the monster

		protected float _existTimeLeft; //This monster will dispear when it runs out
		protected float _flashTimeLeft;  //The monster will start to flash before it dispear

		[NonSerialized] public static int InitialStateIndex;

		//The keeptime of each state
		protected float[] STATE_KEEP_TIME;

		private bool _flyTextDistanceSet;

		public NPCAutomatic(GameObject Obj, int MMID, int SCppID, int EnemyType) : base(Obj, NPCAutomatic.ObjectTypeId, MMID, SCppID, EnemyType)
		{
			// Only the first constructor call sets the text spacing, so a value set earlier is
			// kept.
			if (_flyTextDistanceSet)
			{
			}
			else
			{
				CONTINUES_FLY_TEXT_DISTANCE = 20;
				_flyTextDistanceSet = true;
			}

			_isToBeDestroyed = false;

			_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform, NPC_90_Data.fcv);
			_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
			_speedX = 0f;
			_speedZ = 0f;

			_attackValue = 1f;

			_HP = new BoundedResource(1, false);

			_hitFlasher = new Flasher(_dynamicObjView.GetComponentInChildren(typeof(Renderer)) as Renderer, NPCData.AlertColor, NPCData.ShadowFadeA, NPCData.ShadowFadeB, NPCData.ShadowFadeC, Flasher.EmissionFlag);

			_flasher = new Flasher(_dynamicObjView.GetComponentInChildren(typeof(Renderer)) as Renderer, FlashColor, FlashUpTime, FlashHoldTime, FlashDownTime, Flasher.ColorFlag);

			_continuesHurtFlyText = new List<GameObject>();

			InitializeNpc();
		}

		protected NPCAutomatic(GameObject Obj, int MMID, int SCppID, int EnemyType, int LevelDifficulty) : base(Obj, NPCAutomatic.ObjectTypeId, MMID, SCppID, EnemyType, LevelDifficulty != 0)
		{
			if (_flyTextDistanceSet)
			{
			}
			else
			{
				CONTINUES_FLY_TEXT_DISTANCE = 20;
				_flyTextDistanceSet = true;
			}
		}

		[NonSerialized] protected static float ShortFlashTime = 0.05f;
		[NonSerialized] public static Color FlashColor = new Color(1f, 1f, 1f, 0.1f);
		///NPC Have very short existing time after bron. Just simply direately play exit ani, so the monster
		///would not stay alive and then stays still like the FlightNPC or BossNPC
		[NonSerialized] public static float FlashUpTime = 0.3f;

		[NonSerialized] public static int StateBorn = 1;
		[NonSerialized] public static int StateRun = 2;

		protected virtual void InitializeNpc()
		{
			_existTimeLeft = 3f;
			// Base life is 3s, so fading begins at 3 - 0.3 + 0.1 = 2.8s left.
			_flashTimeLeft = _existTimeLeft - FlashUpTime + 0.1f;
		}

		//This function should not be called, all function in base class should be re-write in its derived class
		protected override void UpdateView()
		{
			throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
		}

		protected override void UpdateState()
		{
			// Faded texts become null; removing them and stepping i back keeps the next entry from
			// being skipped.
			for (int i = 0; i < _continuesHurtFlyText.Count; i++) ///find if any flytext already faded out, if so, _continuesHurtFlyText[a] would be null
			{
				if (_continuesHurtFlyText[i] == null)
				{
					_continuesHurtFlyText.RemoveAt(i);
					i--;
				}
			}

			RefreshAttackTarget();
			UpdateMovement();
			///if it's hit by other NPC, remove the NPC (cancel kill)
			CheckInteraction();

			if (IsDead4())
			{
				// A dead unit skips its remaining life and starts fading at once, unless a fade is
				// already running.
				if (!_flasher.IsFlashing())
				{
					// Slightly below zero so the destroy check below fires this frame even after
					// deltaTime is taken off.
					_existTimeLeft = 0 - 0.1f;
					_flashTimeLeft = 0;
				}
			}

			_existTimeLeft -= Time.deltaTime;
			_flashTimeLeft -= Time.deltaTime;

			if (_existTimeLeft <= 0)
				MarkForDestroy();
			// Once fading starts the shadow is released only once, then set to null so it is not
			// marked twice.
			if (_flashTimeLeft <= 0)
			{
				if (_shadow != null)
				{
					_shadow.MarkForDestruction();
					_shadow = null;
				}
				if (!_flasher.IsFlashing())
					_flasher.Start(1);
			}

			if (_flasher != null)
				_flasher.Update();
			if (_hitFlasher != null)
				_hitFlasher.Update();
		}

		protected virtual void RefreshAttackTarget()
		{
			if (_attackTarget != null)
			{
				// Keeps the current target only when it is alive and of the checked class; any
				// other case asks the level manager again.
				if ((_attackTarget as IAttackerUnit).IsAlive() && EntityClassifier.IsOfClass((_attackTarget as IAttackerUnit).GetClass(), EntityData.gzv))
					return;
			}

			_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
		}

		protected virtual void UpdateMovement()
		{
			throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
		}

		protected virtual void CheckInteraction()
		{
			// A unit already fading out takes no more contact kills.
			if (_flasher.IsFlashing())
				return;

			IAttackerUnit target = InteractiveManager.InteractFirst(this, EntityData.hga, new int[] { InteractiveManager.Tag01 });

			// Touching a tagged unit cancels this one: it goes straight to fade and removal.
			if (target != null)
			{
				_existTimeLeft = 0 - 0.1f;
				_flashTimeLeft = 0;
			}
		}

		protected virtual void PlaySound(AudioSource audio)
		{
			if (!AudioGeneralLogicV2.IsSoundMuted())
				audio.Play();
		}


		/// <summary>The owner of the monster: the NPC that called it, else itself.</summary>
		public virtual IComboChain GetOwner()
		{
			return GetNextCombo();
		}

		/// <summary>Stops the monster's sounds when it goes away.</summary>
		public virtual void ReleaseSounds()
		{
			foreach (AudioSource source in _dynamicObjView.GetComponentsInChildren(typeof(AudioSource)))
				source.Stop();
		}

		public virtual void MarkForDestroy()
		{
			_isToBeDestroyed = true;
		}

		public override bool IsMarkedForDestroy()
		{
			return _isToBeDestroyed;
		}

		public override int GetFaction()
		{
			// Dead units report faction 30 instead of 0.
			if (IsDead4())
				return 30;
			return 0;
		}

		public override int GetReach()
		{
			return 100;
		}

		public override float GetHeightValue()
		{
			return 1f;
		}

		public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
		{
			return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, attackTarget.GetPosition().x < _dynamicObjTransform.position.x, true, 0, 0, 0, 0, 0, 2, 0, 1));
		}

		public virtual bool IsDead4()
		{
			return _HP.IsEmpty();
		}

		public virtual bool IsValid(IAttackerUnit attacker, AttackData attackData)
		{
			float thisHit = DataLogicV2.CalculateIncomingDamage(this, attackData);
			int srcid = attackData.__n2f0fd1e89b8de1d57292742e();
			int atype = attackData.__n4bf5122f344554c53bde2ebb();

			// Hits on an empty HP pool are rejected so no damage text or flash shows after death.
			if (_HP.IsEmpty())
			{
				return false;
			}
			else
			{
				_HP.Consume(thisHit);
				_hitFlasher.Start(NPCData.ActiveStateA);

				if (atype == 1)
				{
					// Only type 1 hits stack their damage texts; other types show a single text.
					GameObject ft = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(srcid, (int)thisHit, _dynamicObjTransform.position, true);
					if (_continuesHurtFlyText.Count > 0)
					{
						// Height of the last text above the unit, less a 90 base; a destroyed last
						// text counts as already spaced.
						float offsetHeight = _continuesHurtFlyText[_continuesHurtFlyText.Count - 1] != null ? _continuesHurtFlyText[_continuesHurtFlyText.Count - 1].transform.position.y - GetPosition().y - 90 : CONTINUES_FLY_TEXT_DISTANCE;
						if (offsetHeight < CONTINUES_FLY_TEXT_DISTANCE)
						{
							for (int i = 0; i < _continuesHurtFlyText.Count; i++)
							{
								if (_continuesHurtFlyText[i])
								{
									float newHeight = _continuesHurtFlyText[i].transform.position.y + (CONTINUES_FLY_TEXT_DISTANCE - offsetHeight);
									Vector3 newPosition = _continuesHurtFlyText[i].transform.position;
									newPosition.y = newHeight;
									_continuesHurtFlyText[i].transform.position = newPosition;
								}
							}
						}
					}

					_continuesHurtFlyText.Add(ft);
				}
				else
				{
					MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(srcid, (int)thisHit, _dynamicObjTransform.position, false);
				}

				return true;
			}
		}

		public virtual float GetMinRange()
		{
			return _HP.GetCurrent();
		}

		public override Vector3 GetPosition()
		{
			return _dynamicObjTransform.position;
		}

		public virtual int GetHitLimit()
		{
			return 9999;
		}

		public virtual float GetMaxRange()
		{
			return _HP.GetFillRatio();
		}

		public virtual void Trigger(IAttackerUnit target)
		{
			_attackTarget = target as IHitInfoProvider;
		}
	}
