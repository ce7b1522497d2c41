/*
 * Shows a blade swirl effect around a player for a fixed time. The constructor loads and
 * instantiates the effect prefab and hides it at zero scale. Trigger shows it, plays its animation
 * and starts a countdown of SwirlTime seconds. Each Update call counts the time down by
 * Time.deltaTime and moves the effect to the player's position. When the countdown runs out,
 * Update calls Reset, which stops the animation and hides the effect again.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;

	/// <summary>
	/// The sword swirl passive: when it is triggered, a swirl of blades spins around the player
	/// once and follows the player while it plays.
	/// </summary>
	[System.Serializable()]
	public class SwordSwirlPossiveSkill
	{
		[System.NonSerialized()]
		public static string EffectPath = "Effect/Particle/SwordSwirlEffect";
		
		[System.NonSerialized()]
		public static string AnimationName = "SwordSwirlAni";
		
		[System.NonSerialized()]
		public static float SwirlTime = 0.6F;
		
		[System.NonSerialized()]
		private static int ZOffset = 1;
		
		private UnityEngine.Transform _playerTransform;
		
		private UnityEngine.Transform _swirlTransform;
		
		private UnityEngine.Animation _swirlAnimation;
		
		private float _timeLeft;
		
		public SwordSwirlPossiveSkill(UnityEngine.Transform playerTransform)
		{
			this._playerTransform = playerTransform;
			this._swirlTransform = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(SwordSwirlPossiveSkill.EffectPath)) as UnityEngine.GameObject)).transform;
			this._swirlAnimation = this._swirlTransform.animation;
			// Zero scale hides the instance without deactivating it, so Trigger only has to
			// restore the scale.
			this._swirlTransform.localScale = Vector3.zero;
			this._timeLeft = 0;
		}
		
		public virtual void Trigger()
		{
			this._swirlTransform.localScale = Vector3.one;
			// The prefab may lack an Animation component; the swirl then only appears and follows
			// the player.
			if (this._swirlAnimation != null)
			{
				this._swirlAnimation.Play(SwordSwirlPossiveSkill.AnimationName);
			}
			// Calling Trigger again mid-swirl restarts the full 0.6 second countdown.
			this._timeLeft = SwordSwirlPossiveSkill.SwirlTime;
		}
		
		public virtual void Update()
		{
			if (this._timeLeft <= 0)
			{
				return;
			}
			this._timeLeft -= UnityEngine.Time.deltaTime;
			Vector3 swirlPosition = this._playerTransform.position;
			// Places the swirl ZOffset (1) unit lower on z than the player.
			swirlPosition.z = swirlPosition.z - ZOffset;
			this._swirlTransform.position = swirlPosition;
			if (this._timeLeft <= 0)
			{
				this.Reset();
			}
		}
		
		public virtual void Reset()
		{
			if (this._swirlAnimation != null)
			{
				this._swirlAnimation.Stop();
			}
			this._swirlTransform.localScale = Vector3.zero;
			this._timeLeft = 0;
		}
	}
