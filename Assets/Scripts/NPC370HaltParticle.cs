/*
 * Drives a halt visual and sound attached to a parent transform. The constructor instantiates the
 * effect and a separate sound object and builds two Flashers for the P001 and P002 children.
 * Activate starts both flashers and plays the sound from the beginning. UpdateEffect runs per
 * frame: it pauses or resumes the sound with the level state, advances the flashers and places the
 * effect beside the parent. Deactivate resets the flashers and shrinks the effect to zero, and
 * DestroyEffect removes both instantiated objects.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;

	[System.Serializable()]
	public class NPC370HaltParticle
	{
		private Transform _parentTransform;
		
		private Transform _haltTransform;
		
		private Vector3 _haltScale;
		
		private float _haltOffset;
		
		[System.NonSerialized()]
		public static Color HaltFlashColor = new Color(1F, 1F, 1F, 1F);
		
		[System.NonSerialized()]
		public static Color HaltFadeColor = new Color(1F, 1F, 1F, 0F);
		
		[System.NonSerialized()]
		public static float HaltFlashSpeed;
		
		[System.NonSerialized()]
		public static float HaltFlashBase = 0.52F;
		
		[System.NonSerialized()]
		public static int HaltFlashRepeat = 1;
		
		protected Flasher _fade1Flasher;
		
		protected Flasher _fade2Flasher;
		
		private bool _isAct;
		
		protected AudioSource _haltSound;
		
		public NPC370HaltParticle(Transform parentTransform, float lifeTime)
		{
			this._haltScale = 0.8F * Vector3.one;
			this._parentTransform = parentTransform;
			this._haltTransform = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/NPC370HaltEffect")) as UnityEngine.GameObject)).transform;
			// Both flashers get identical settings. The fourth argument is lifeTime minus
			// HaltFlashBase, so a lifeTime of 2 seconds gives 1.48.
			this._fade1Flasher = new Flasher(((Renderer)(_haltTransform.Find("P001").GetComponentInChildren(typeof(Renderer)))), HaltFlashColor, NPC370HaltParticle.HaltFlashSpeed, (lifeTime - HaltFlashBase), NPC370HaltParticle.HaltFlashBase, Flasher.ColorFlag, NPC370HaltParticle.HaltFadeColor);
			this._fade2Flasher = new Flasher(((Renderer)(_haltTransform.Find("P002").GetComponentInChildren(typeof(Renderer)))), HaltFlashColor, NPC370HaltParticle.HaltFlashSpeed, (lifeTime - HaltFlashBase), NPC370HaltParticle.HaltFlashBase, Flasher.ColorFlag, NPC370HaltParticle.HaltFadeColor);
			((UnityEngine.MeshRenderer)(_haltTransform.Find("P002").GetComponentInChildren(typeof(UnityEngine.MeshRenderer)))).material.shader = UnityEngine.Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
			// The sound comes from its own instantiated object, so DestroyEffect has to destroy it
			// separately.
			_haltSound = (AudioSource)(((GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.HaltEffectSound)as GameObject))).GetComponent(typeof(AudioSource)));
			_haltSound.loop = false;
			_isAct=false;
		}
		
		public virtual void SetScaleAndOffset(Vector3 Scale, float offset, bool isFacingRight)
		{
			this._haltScale = Scale;
			// The offset is mirrored by facing direction: an offset of 30 gives 30 when facing
			// right and -30 when facing left, and UpdateEffect applies it on x.
			this._haltOffset = (isFacingRight)?((offset)):-offset;
		}
		
		public virtual void Activate()
		{
			this._fade1Flasher.Start(HaltFlashRepeat);
			this._fade2Flasher.Start(HaltFlashRepeat);
			if (!AudioGeneralLogicV2.IsSoundMuted())
			{
				_haltSound.time =0;
				_haltSound.Play();
			}
			_isAct=true;
		}
		
		public virtual void Deactivate()
		{
			this._fade1Flasher.Reset();
			this._fade2Flasher.Reset();
			this._haltTransform.localScale = Vector3.zero;
			_isAct=false;
		}
		
		public virtual void UpdateEffect()
		{
			//Check for pausing
			if (MonoBasicLevel.levelManager.IsInActionState())
			{
				// The sound is paused while IsInActionState returns true.
				if (_haltSound.isPlaying)
				{
					_haltSound.Pause();
				}
			}
			else if (_haltSound.time!=0)
			{
				// A non-zero time means the clip was started and paused part-way through. A time
				// of 0 is treated as not started, so nothing is resumed then.
				if (!AudioGeneralLogicV2.IsSoundMuted())
				{
					if (!_haltSound.isPlaying)
					{
						_haltSound.Play();	
					}
				}
			}
			//~Check for pausing
			if (this._fade1Flasher.IsFlashing())
			{
				// Only the first flasher's state is checked. Both flashers are started and reset
				// together, so they advance together.
				this._fade1Flasher.Update();
				this._fade2Flasher.Update();
			}
			if ((this._haltTransform)!=null)
			{
				this._haltTransform.localScale = this._haltScale;
				// Placed at the parent's position, shifted on x by the facing offset and by -1 on
				// z.
				this._haltTransform.position = this._parentTransform.position + new Vector3(_haltOffset, 0F, -1.0F);
			}
		}
		
		public virtual void DestroyEffect()
		{
			UnityEngine.Object.Destroy((UnityEngine.Object)(this._haltTransform.gameObject));
			 UnityEngine.Object.Destroy((this._haltSound.gameObject));
		}
	}
