/*
 * Runs a stacking black-hole attack bonus for one player, with a ring particle effect whose
 * emission grows with the stack count. ApplyStack refreshes the timer to the player's
 * BLACKHOLE_STACK_TIME, raises the peak stack count from the public _stackNumber (capped at 10)
 * and scales the emission rate. UpdateBuff runs per frame: it counts the timer down, keeps the
 * effect on the player, and writes peak times BLACKHOLE_STACK_RATIO into BLACKHOLE_ALL_ATTACK_UP.
 * When the timer runs out, ResetStacks zeroes the counts and the bonus and stops the effect.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;

	[System.Serializable()]
	public class BlackHoleStackPossiveSkill
	{
		[System.NonSerialized()]
		
		private static SafeInt topNumberCap = new SafeInt(10);
		
		[System.NonSerialized()]
		
		private static string EffectPath = "Effect/PureParticle/Ring";
		
		[System.NonSerialized()]
		
		private static int YBias = -5;
		
		[System.NonSerialized()]
		
		private static int ZBias = -10;
		
		private BasicPlayer _player;
		
		/// <summary>
		/// Highest stack count seen since the last reset, never above topNumberCap. The bonus and
		/// the emission rate use this value, not the current count.
		/// </summary>
		private SafeInt _topNumber;
		
		public SafeInt _stackNumber;
		
		private SafeFloat _buffTimeLeft;
		
		private UnityEngine.GameObject _particleEffect;
		
		private float EMMSION_RATE = 8;
		
		private float _defaultscale;
		
		public BlackHoleStackPossiveSkill(BasicPlayer player)
		{
			this._topNumber = new SafeInt(0);
			this._stackNumber = new SafeInt(0);
			this._buffTimeLeft = new SafeFloat(0F);
			this._player = player;
		}
		
		public virtual void UpdateBuff()
		{
			if (this._buffTimeLeft.value>0)
			{
				this._buffTimeLeft.value = this._buffTimeLeft.value - UnityEngine.Time.deltaTime;
				if (this._particleEffect!=null)
				{
					this._particleEffect.transform.position = this._player.GetPosition();
					Vector3 effectPosition = this._particleEffect.transform.position;
					effectPosition.y = effectPosition.y + YBias;
					this._particleEffect.transform.position = effectPosition;
					effectPosition = this._particleEffect.transform.position;
					effectPosition.z = effectPosition.z + ZBias;
					this._particleEffect.transform.position = effectPosition;
				}
				this.UpdateAllAttackUp();
				// The bonus is written before this check, so on the frame the timer ends it is set
				// once more and then zeroed by ResetStacks.
				if (!(this._buffTimeLeft.value>0))
				{
					this.ResetStacks();
				}
			}
		}
		
		public virtual void ClearBuff()
		{
			if (_particleEffect)
			{
				UnityEngine.Object.Destroy(_particleEffect);
			}
			this._buffTimeLeft.value = 0;
			this.ResetStacks();
		}
		
		public virtual void ApplyStack()
		{
			// Each stack restarts the full duration rather than adding to the time left.
			this._buffTimeLeft.value = this._player.BLACKHOLE_STACK_TIME.value;
			if (this._particleEffect==null)
			{
				this._particleEffect = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(BlackHoleStackPossiveSkill.EffectPath)as GameObject))));
				this._particleEffect.transform.position = this._player.GetPosition();
				Vector3 effectPosition = this._particleEffect.transform.position;
				effectPosition.y = effectPosition.y + YBias;
				this._particleEffect.transform.position = effectPosition;
				effectPosition = this._particleEffect.transform.position;
				effectPosition.z = effectPosition.z + ZBias;
				this._particleEffect.transform.position = effectPosition;
				this._particleEffect.transform.renderer.materials[0].renderQueue =  ParticleData.PureParticleRenderQueue;
				this._particleEffect.transform.Find("DarknessFlash").renderer.materials[0].renderQueue =  ParticleData.PureParticleRenderQueue;
				this._defaultscale = this._particleEffect.transform.localScale.z;
			}
			if (this._particleEffect!=null)
			{
				var num = Mathf.Min(_stackNumber.value, topNumberCap.value);
				// The peak only rises. For example, peak 6 with current 3 stays 6, while current
				// 14 is capped to 10.
				this._topNumber.value = Mathf.Max(_topNumber.value, num);
				// Emission runs from 25% to 100% of EMMSION_RATE: peak 0 gives 2, peak 4 gives
				// 8*(0.25+0.3)=4.4, and peak 10 gives 8.
				this._particleEffect.particleSystem.emissionRate = this.EMMSION_RATE*(0.25F + 0.75F*_topNumber.value/ topNumberCap.value);
				if (this._particleEffect.particleSystem.isStopped)
				{
					this._particleEffect.particleSystem.Play();
					this._particleEffect.transform.Find("DarknessFlash").particleSystem.Play();
				}
			}
		}
		
		protected virtual void UpdateAllAttackUp()
		{
			// For example, peak 5 with a ratio of 0.02 gives a bonus of 0.1.
			this._player.BLACKHOLE_ALL_ATTACK_UP.value = this._topNumber.value*this._player.BLACKHOLE_STACK_RATIO.value;
		}
		
		protected virtual void ResetStacks()
		{
			this._topNumber.value = 0;
			this._stackNumber.value = 0;
			this._player.BLACKHOLE_ALL_ATTACK_UP.value =0;
			if (this._particleEffect!=null)
			{
				this._particleEffect.particleSystem.Stop();
				this._particleEffect.transform.Find("DarknessFlash").particleSystem.Stop();
			}
		}
	}
