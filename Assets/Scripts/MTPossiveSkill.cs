/*
 * Shows an effect and plays a one-shot sound at the player each time ActivateMT is called. The
 * effect and sound objects are created once in the constructor. Between uses the effect is hidden
 * with a zero scale. UpdateMT runs every frame and does several jobs: it pauses the sound while
 * the level manager reports the action state and resumes it otherwise. It also hides the effect
 * once its animation ends, advances the flasher and moves the effect to the player. DestroyEffect
 * removes both objects.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;

	[System.Serializable()]
	public class MTPossiveSkill
	{
		[System.NonSerialized()]
		public static Color FlashColor = new Color(1F, 1F, 1F, 1F);
		
		[System.NonSerialized()]
		public static Color FadeColor = new Color(1F, 1F, 1F, 0F);
		
		[System.NonSerialized()]
		public static float FlashStartValue;
		
		[System.NonSerialized()]
		public static float defaultFadeTime1 = 1.5F;
		
		[System.NonSerialized()]
		public static float FlashFadeTime = 0.52F;
		
		[System.NonSerialized()]
		public static int FadeFlashCount = 3;
		
		private UnityEngine.Transform _playerTransform;
		
		/// <summary>
		/// Created once and reused by every activation.
		/// </summary>
		private UnityEngine.Transform _MTTransform;
		
		private UnityEngine.Animation _MTAnimation;
		
		private float _MTScale = 0.8F;
		
		private string _animationName = "MTEffectAni";
		
		protected Flasher _fadeFlasher;
		
		protected AudioSource _MTSound;
		/// <summary>
		/// Set by ActivateMT and not cleared anywhere in this class.
		/// </summary>
		private bool _isAct;
		
		public MTPossiveSkill(UnityEngine.Transform playerTransform, int playerIndex)
		{
			this._playerTransform = playerTransform;
			this._MTTransform = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset( "Effect/Particle/MTEffect")) as UnityEngine.GameObject)).transform;
			this._MTAnimation = this._MTTransform.animation;
			// The one-unit z offset set here lasts only until the first UpdateMT, which puts the
			// effect exactly at the player's position.
			this._MTTransform.position = this._playerTransform.position;
			Vector3 effectPosition = this._MTTransform.position;
			effectPosition.z = effectPosition.z - 1;
			this._MTTransform.position = effectPosition;
			UnityEngine.Color MTColor;
			// Player 0 gets a white tint and higher indices get components above 1.
			MTColor = new UnityEngine.Color(playerIndex+1, playerIndex+1, playerIndex+1, 1);
			// The flasher works on the renderer under the child P003. FlashStartValue has no
			// initializer, so it is 0 unless assigned.
			this._fadeFlasher = new Flasher(((Renderer)(_MTTransform.Find("P003").GetComponentInChildren(typeof(Renderer)))), MTColor, MTPossiveSkill.FlashStartValue, MTPossiveSkill.defaultFadeTime1, MTPossiveSkill.FlashFadeTime, Flasher.ColorFlag, MTPossiveSkill.FadeColor);
			((UnityEngine.MeshRenderer)(_MTTransform.Find("P003").GetComponentInChildren(typeof(UnityEngine.MeshRenderer)))).material.shader = UnityEngine.Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
			// The sound is its own unparented object, and turning loop off makes each activation
			// play once.
			this._MTSound = (AudioSource)(((GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.MtEffectSound)as GameObject))).GetComponent(typeof(AudioSource)));
			this._MTSound.loop = false;
			_isAct=false;
		}
		
		public virtual void ActivateMT()
		{
			this._MTTransform.localScale = Vector3.one*_MTScale;
			var played = this._MTAnimation.Play(this._animationName);
			this._fadeFlasher.Reset();
			this._fadeFlasher.Start(FadeFlashCount);
			if (!AudioGeneralLogicV2.IsSoundMuted())
			{
				// Rewinds so that each activation plays from the start even if an earlier play was
				// paused partway.
				this._MTSound.time =0;
				this._MTSound.Play();
			}
			_isAct=true;
		}
		
		public virtual void UpdateMT()
		{
			//Check for pausing
			if (MonoBasicLevel.levelManager.IsInActionState())
			{
				if (_MTSound.isPlaying)
				{
					_MTSound.Pause();
				}
			}
			else if (_MTSound.time!=0)
			{
				if (!AudioGeneralLogicV2.IsSoundMuted())
				{
					if (!_MTSound.isPlaying)
					{
						_MTSound.Play();	
					}
				}
			}
			//~Check for pausing
			if (!this._MTAnimation.IsPlaying(this._animationName))
			{
				// The effect is hidden by a zero scale once its animation ends, so ActivateMT can
				// reuse it.
				if (this._MTTransform.localScale!=Vector3.zero)
				{
					this._MTTransform.localScale = Vector3.zero;
				}
			}
			// The flasher is advanced only while it is running.
			if (this._fadeFlasher.IsFlashing())
			{
				this._fadeFlasher.Update();
			}
			if ((this._MTTransform)!=null)
			{
				this._MTTransform.position = this._playerTransform.position;
			}
		}
		
		public virtual void DestroyEffect()
		{
			// The sound object is destroyed only after the clip length, so a sound that is playing
			// finishes first.
			UnityEngine.Object.Destroy((UnityEngine.Object)(this._MTSound.gameObject),_MTSound.clip.length);
			// The effect has no pending sound, so it is destroyed at once.
			UnityEngine.Object.Destroy((UnityEngine.Object)(this._MTTransform.gameObject));
			
		}
		
		public virtual bool IsActive()
		{
			return _isAct;
		}
	}
