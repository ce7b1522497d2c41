/*
 * Turns the player's kills into a stacking, timed buff. UpdateFury reads the kill count from the
 * level scorer and calls Activate once for each new kill. Activate restarts the countdown and
 * creates the effect on first use. Below the level cap, it also adds one speed step and one attack
 * step to the player's FUR ratios. Each later UpdateFury counts the timer down, flashes the effect
 * in its last second and spins it. When the timer reaches zero, UpdateFury takes back every
 * stacked step and hides the effect. ClearFury destroys the effect and zeroes the level, timer and
 * both ratios at once.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;

	[System.Serializable()]
	public class FuryPossiveSkill
	{
		[System.NonSerialized()]
		
		private static float defaultNoFlashTime = 1F;
		
		[System.NonSerialized()]
		public static Color FadeColor = new Color(1F, 1F, 1F, 0F);
		
		[System.NonSerialized()]
		public static float FadeInTime = 0.18F;
		
		[System.NonSerialized()]
		public static float FadeHoldTime = 0.04F;
		
		[System.NonSerialized()]
		public static float FadeOutTime = 0.18F;
		
		[System.NonSerialized()]
		public static int FadeFlashCount = 3;
		
		[System.NonSerialized()]
		
		private static int ZOffset = 2;
		
		//Fury's special parameter
		
		private SafeInt _currentLevel;
		
		/// <summary>
		/// Amount added to the player's FUR_SPD_RATIO for each level and taken back for each level
		/// when the buff ends.
		/// </summary>
		private SafeFloat _speedStepRatio;
		
		private SafeFloat _attackStepRatio;
		
		/// <summary>
		/// Seconds of buff left; a value above zero means Activate has run and _furyTransform
		/// exists.
		/// </summary>
		private SafeFloat _timeLeft;
		
		/// <summary>
		/// Kill count already turned into activations; UpdateFury compares it with the scorer's
		/// count.
		/// </summary>
		private SafeInt _lastKilledNum;
		
		/// <summary>
		/// Null until the first Activate, then kept and hidden with a zero scale between buffs.
		/// </summary>
		private UnityEngine.Transform _furyTransform;
		
		private UnityEngine.Animation _furyAnimation;
		
		private float _furyScale;
		
		protected Flasher _fadeFlasher;
		
		private string[] _animationList = new string[]{"MainAni", "Ani1", "Ani2", "Ani3", "Ani4", "Ani5"};
		
		/// <summary>
		/// Z rotation in degrees that builds up while the buff runs and returns to 0 when it ends.
		/// </summary>
		private int _angleZ;
		
		/// <summary>
		/// The player's type decides which kill count is read, and its ratios are the ones this
		/// skill changes.
		/// </summary>
		private BasicPlayer _player;
		
		public FuryPossiveSkill(float speedStepRatio, float AttackStepRatio, BasicPlayer player)
		{
			this._furyScale = 0.5F;
			// Starts at level 0 with no time left, so the buff is inactive until the first kill.
			this._currentLevel = new SafeInt(0);
			this._speedStepRatio = new SafeFloat(speedStepRatio);
			this._attackStepRatio = new SafeFloat(AttackStepRatio);
			this._timeLeft = new SafeFloat(0F);
			this._lastKilledNum = new SafeInt(0);
			this._angleZ = 0;
			_player =  player;
		}
		
		private void Activate()
		{
			// Every kill restarts the timer even when the level is already at its maximum.
			this._timeLeft.value = PossiveGeneralLogicDataV2.RetryIntervalSeconds;
			if ((this._furyTransform)==null)
			{
				this._furyTransform = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset( "Effect/Particle/FurySkillEffect")))as GameObject)).transform;
				this._furyAnimation = this._furyTransform.animation;
				this._furyTransform.position = this._player.GetPosition();
				this._fadeFlasher = new Flasher(((Renderer)(this._furyTransform.GetComponentInChildren(typeof(Renderer)))), FadeColor, FuryPossiveSkill.FadeInTime, FuryPossiveSkill.FadeHoldTime, FuryPossiveSkill.FadeOutTime, Flasher.ColorFlag);
			}
			// With a step of 0.1 and three kills under the cap, the level becomes 3 and each ratio
			// has risen by 0.3.
			if (this._currentLevel.value<  PossiveGeneralLogicDataV2.MaxRetryCount)
			{
				this._currentLevel.value = this._currentLevel.value + 1;
				this._player.FUR_SPD_RATIO.value = this._player.FUR_SPD_RATIO.value +this._speedStepRatio.value;
				this._player.FUR_ATK_RATIO.value = this._player.FUR_ATK_RATIO.value +this._attackStepRatio.value;
				// Restores the visible scale, because expiry sets it to zero.
				this._furyTransform.localScale = Vector3.one*_furyScale;
				// The animation is indexed by the new level, so _animationList needs more entries
				// than MaxRetryCount; index 0 is never played from here.
				var calee = this._furyAnimation.Play(this._animationList[this._currentLevel.value]);
				this._fadeFlasher.Reset();
			}
		}
		
		public virtual void UpdateFury()
		{
			int killedEnemyNum;
			// An EnemyPlayer follows the remote kill count; any other player follows the local
			// one.
			if (_player is EnemyPlayer)
			{
				killedEnemyNum =  MonoBasicLevel.levelManager.GetLevelScorer().GetRemoteKilledNum();
			}
			else
			{
				killedEnemyNum =  MonoBasicLevel.levelManager.GetLevelScorer().GetLocalKilledNum();
			}
			// One activation is made per kill since the last call. The counter only counts up, so
			// a kill count that drops below _lastKilledNum would make the loop overflow.
			for (; this._lastKilledNum.value!= killedEnemyNum; this._lastKilledNum.value = this._lastKilledNum.value + 1)
			{
				this.Activate();
			}
			if ((_furyTransform)!=null)
			{
				// The effect follows the player even while hidden, so it shows in place when the
				// next buff starts.
				this._furyTransform.position = this._player.GetPosition();
			}
			if (this._timeLeft.value>0)
			{
				this._timeLeft.value = this._timeLeft.value - UnityEngine.Time.deltaTime;
				
				// The fade starts in the last defaultNoFlashTime seconds, as a warning that the
				// buff is ending.
				if (this._timeLeft.value<=FuryPossiveSkill.defaultNoFlashTime)
				{
					// The flash is started only when it is not already running, so each frame in
					// the last second does not restart it.
					if (!(this._fadeFlasher.IsFlashing()))
					{
						this._fadeFlasher.Start(FuryPossiveSkill.FadeFlashCount);
					}
				}
				this._fadeFlasher.Update();
				// Adds 2 degrees on every frame rather than by deltaTime, so the spin rate follows
				// the frame rate.
				this._angleZ = this._angleZ + FuryPossiveSkill.ZOffset;
				Vector3 eulerAngles = this._furyTransform.localEulerAngles;
				eulerAngles.z = this._angleZ;
				this._furyTransform.localEulerAngles = eulerAngles;
				if (!(this._timeLeft.value>0))
				{
					// Each level's step is subtracted so the player's ratios lose exactly what
					// this skill added.
					for (; this._currentLevel.value>0; )
					{
						this._currentLevel.value = this._currentLevel.value - 1;
						this._player.FUR_SPD_RATIO.value = this._player.FUR_SPD_RATIO.value - this._speedStepRatio.value;
						this._player.FUR_ATK_RATIO.value = this._player.FUR_ATK_RATIO.value - this._attackStepRatio.value;
					}
					// Hidden rather than destroyed, so the next Activate finds a non-null
					// transform and reuses it.
					this._furyTransform.localScale = Vector3.zero;
					this._fadeFlasher.Reset();
					this._angleZ = 0;
				}
			}
		}
		
		public virtual void ClearFury()
		{
			if (_furyTransform)
			{
				UnityEngine.Object.Destroy((UnityEngine.Object)(this._furyTransform.gameObject));
			}
			this._currentLevel.value = 0;
			this._timeLeft.value = 0;
			this._angleZ = 0;
			// Sets the ratios straight to zero instead of subtracting steps; _lastKilledNum is
			// left alone, so past kills are not counted again.
			_player.FUR_SPD_RATIO.value =0;
			_player.FUR_ATK_RATIO.value =0;
		}
	}
