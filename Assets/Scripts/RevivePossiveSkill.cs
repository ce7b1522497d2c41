/*
 * Plays a revive effect and sound above the player and records that it has been used. The
 * constructor places the effect 200 units up and 10 in front of the player, then parents it so it
 * moves with the player. ActivateRevive shows the effect and plays its animation, flash and sound,
 * then sets _acted. UpdateRevive runs every frame to pause or resume the sound and advance the
 * flasher. It also hides the effect when the animation ends. IsActed reports the flag and only
 * ResetActed clears it. StopEffect ends a running effect early, and DestroyEffect removes both
 * objects.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;

	[System.Serializable()]
	public class RevivePossiveSkill
	{
		[System.NonSerialized()]
		public static Color FlashColor = new Color(1F, 1F, 1F, 1F);
		
		[System.NonSerialized()]
		public static Color FadeColor = new Color(1F, 1F, 1F, 0F);
		
		[System.NonSerialized()]
		public static float FlashInTime = 0.2F;
		
		[System.NonSerialized()]
		public static float FlashHoldTime = 0.5F;
		
		[System.NonSerialized()]
		public static float FlashOutTime = 0.35F;
		
		[System.NonSerialized()]
		public static int FadeFlashCount = 3;
		
		private UnityEngine.Transform _playerTransform;
		
		private UnityEngine.Transform _reviveTransform;
		
		private UnityEngine.Animation _reviveAnimation;
		
		private float _reviveScale = 0.7F;
		
		private string _animationName = "RebornSkillAni";
		
		protected Flasher _fadeFlasher;
		
		/// <summary>
		/// True from ActivateRevive until ResetActed. It also blocks the sound from being resumed
		/// in UpdateRevive.
		/// </summary>
		private bool _acted;
		
		protected AudioSource _reviveSound;
		
		public RevivePossiveSkill(UnityEngine.Transform playerTransform)
		{
			this._playerTransform = playerTransform;
			this._reviveTransform = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset( "Effect/Particle/RebornSkillEffect")) as UnityEngine.GameObject)).transform;
			this._reviveAnimation = this._reviveTransform.animation;
			this._reviveTransform.position = this._playerTransform.position;
			Vector3 effectPosition = this._reviveTransform.position;
			effectPosition.z = effectPosition.z - 10;
			this._reviveTransform.position = effectPosition;
			effectPosition = this._reviveTransform.position;
			effectPosition.y = effectPosition.y + 200;
			this._reviveTransform.position = effectPosition;
			// The transform is parented after it is placed, so the offsets of 200 up and 10 in
			// front are kept as a local offset and need no update each frame.
			this._reviveTransform.parent = this._playerTransform;
			// The flasher uses the effect's first child renderer with in, hold and out values of
			// 0.2, 0.5 and 0.35, and flashes toward FadeColor, which has zero alpha.
			this._fadeFlasher = new Flasher(((Renderer)(_reviveTransform.GetComponentInChildren(typeof(Renderer)))), FlashColor, RevivePossiveSkill.FlashInTime, RevivePossiveSkill.FlashHoldTime, RevivePossiveSkill.FlashOutTime, Flasher.ColorFlag, RevivePossiveSkill.FadeColor);
			_acted = false;
			// The sound object is separate from the effect and not parented to the player.
			this._reviveSound = (AudioSource)(((GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.ReviveEffectSound)as GameObject))).GetComponent(typeof(AudioSource)));
			this._reviveSound.loop = false;
		}
		
		public virtual void ActivateRevive()
		{
			// Restores the visible scale, because UpdateRevive and StopEffect leave it at zero.
			this._reviveTransform.localScale = Vector3.one*_reviveScale;
			var played = this._reviveAnimation.Play(this._animationName);
			// The flasher is reset before Start, so a revive during a running flash begins again.
			this._fadeFlasher.Reset();
			this._fadeFlasher.Start(FadeFlashCount);
			if (!AudioGeneralLogicV2.IsSoundMuted())
			{
				this._reviveSound.time =0;
				this._reviveSound.Play();
			}
			_acted = true;
		}
		
		public virtual void ResetActed()
		{
			// StopEffect leaves the flag set, so only this call lets the sound resume again.
			_acted = false;
		}
		
		public virtual bool IsActed()
		{
			return _acted;
		}
		
		public virtual void UpdateRevive()
		{
			//Check for pausing
			if (MonoBasicLevel.levelManager.IsInActionState())
			{
				if (_reviveSound.isPlaying)
				{
					_reviveSound.Pause();
				}
			}
			else if (_reviveSound.time!=0)
			{
				if (!AudioGeneralLogicV2.IsSoundMuted())
				{
					// A paused sound is resumed only while _acted is false; once ActivateRevive
					// has run, a paused sound stays paused until ResetActed.
					if (!_reviveSound.isPlaying && !_acted)
					{
						_reviveSound.Play();	
					}
				}
			}
			//~Check for pausing
			if (!this._reviveAnimation.IsPlaying(this._animationName))
			{
				// This check skips rewriting a scale that is already zero on every frame after the
				// animation ends.
				if (this._reviveTransform.localScale!=Vector3.zero)
				{
					this._reviveTransform.localScale = Vector3.zero;
				}
			}
			// The flasher is advanced only while it is running.
			if (this._fadeFlasher.IsFlashing())
			{
				this._fadeFlasher.Update();
			}
		}
		
		public virtual void DestroyEffect()
		{
			// The sound object is kept alive for the clip length, while the effect object is
			// destroyed straight away.
			UnityEngine.Object.Destroy((UnityEngine.Object)(this._reviveSound.gameObject),_reviveSound.clip.length);
			UnityEngine.Object.Destroy((UnityEngine.Object)(this._reviveTransform.gameObject));
		}
		
		/// <summary>
		/// Cuts the effect short: it stops the flash, sound and animation and hides the effect, but
		/// does not clear _acted.
		/// </summary>
		public virtual void StopEffect()
		{
			this._fadeFlasher.Reset();
			if (_reviveSound.isPlaying)
			{
				_reviveSound.Stop();
			}
			if (this._reviveAnimation.IsPlaying(this._animationName))
			{
				this._reviveAnimation.Stop();
			}
			// Uses the same zero-scale hiding as UpdateRevive, so a later ActivateRevive can show
			// the effect again.
			this._reviveTransform.localScale = Vector3.zero;
		}
	}
