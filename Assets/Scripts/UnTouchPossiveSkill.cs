using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;

	/// <summary>
	/// The untouchable passive: when it is triggered, a shield effect plays around the player and
	/// follows the player until its animation ends.
	/// </summary>
	[System.Serializable()]
	public class UnTouchPossiveSkill
	{
		[System.NonSerialized()]
		public static string EffectPath = "Effect/Particle/UnTouchEffect";
		
		[System.NonSerialized()]
		public static string AnimationName = "UnTouchEffectAni";
		
		[System.NonSerialized()]
		private static int ZOffset = 2;
		
		private UnityEngine.Transform _playerTransform;
		
		private UnityEngine.Transform _effectTransform;
		
		private UnityEngine.Animation _effectAnimation;
		
		private bool _isPlaying;
		
		public UnTouchPossiveSkill(UnityEngine.Transform playerTransform)
		{
			this._playerTransform = playerTransform;
			this._effectTransform = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(UnTouchPossiveSkill.EffectPath)) as UnityEngine.GameObject)).transform;
			this._effectAnimation = this._effectTransform.animation;
			// The effect stays hidden at zero scale until it is triggered.
			this._effectTransform.localScale = Vector3.zero;
			this._isPlaying = false;
		}
		
		public virtual void Trigger()
		{
			this._effectTransform.localScale = Vector3.one;
			if (this._effectAnimation != null)
			{
				this._effectAnimation.Play(UnTouchPossiveSkill.AnimationName);
			}
			this._isPlaying = true;
		}
		
		public virtual void Update()
		{
			if (!this._isPlaying)
			{
				return;
			}
			Vector3 effectPosition = this._playerTransform.position;
			effectPosition.z = effectPosition.z - ZOffset;
			this._effectTransform.position = effectPosition;
			// The effect hides itself once its animation has ended.
			if (this._effectAnimation == null || !this._effectAnimation.IsPlaying(UnTouchPossiveSkill.AnimationName))
			{
				this.Stop();
			}
		}
		
		public virtual void Stop()
		{
			if (this._effectAnimation != null)
			{
				this._effectAnimation.Stop();
			}
			this._effectTransform.localScale = Vector3.zero;
			this._isPlaying = false;
		}
		
		public virtual void Reset()
		{
			this.Stop();
		}
		
		public virtual void Cleanup()
		{
			UnityEngine.Object.Destroy((UnityEngine.Object)(this._effectTransform.gameObject));
		}
	}
