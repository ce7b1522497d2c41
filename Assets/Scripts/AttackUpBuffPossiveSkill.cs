/*
 * Tracks timed attack-up buffs for one player, one per weapon category, and shows a shared ring
 * particle effect while any buff is active. ApplyBuff writes the bonus into the matching player
 * field, records the remaining time under the weapon key, and creates or restarts the effect.
 * UpdateBuffs runs once per frame: it counts every timer down by the frame time and calls
 * RemoveBuff when a timer expires. RemoveBuff zeroes that field and stops the effect once no
 * timers remain. The effect object is kept between buffs and only ClearBuffs destroys it.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Boo.Lang;

	[System.Serializable()]
	public class AttackUpBuffPossiveSkill
	{
		[System.NonSerialized()]
		
		private static string EffectPath = "Effect/PureParticle/Ring2";
		
		[System.NonSerialized()]
		
		private static int YBias = -5;
		
		[System.NonSerialized()]
		
		private static int ZBias = -10;
		
		private BasicPlayer _player;
		
		/// <summary>
		/// Remaining seconds for each weapon key. Only the eight keys that ApplyBuff accepts are
		/// ever added.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, SafeFloat> _buffLeftTimeDict;
		
		private UnityEngine.GameObject _particleEffect;
		
		public AttackUpBuffPossiveSkill(BasicPlayer player)
		{
			this._player = player;
			this._buffLeftTimeDict = new System.Collections.Generic.Dictionary<string, SafeFloat>();
		}
		
		public virtual void UpdateBuffs()
		{
			// The keys are copied into a list first because RemoveBuff deletes dictionary entries
			// during the loop, which would break iteration over the dictionary itself.
			System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>(_buffLeftTimeDict.Keys);
			string key;
			System.Collections.IEnumerator keys_enumerator = UnityRuntimeServices.GetEnumerator(keys);
			while (keys_enumerator.MoveNext())
			{
				object keyObject = ((object)(keys_enumerator.Current));
				if (!(keyObject is string))
				{
					keyObject = (Boo.Lang.Runtime.RuntimeServices.Coerce(keyObject, typeof(string)));
				}
				key = ((string)(keyObject));
				// A buff whose time would reach zero or below this frame is removed now. For
				// example, 0.015 s left with a 0.02 s frame ends here, while 0.5 s left becomes
				// 0.48.
				if (_buffLeftTimeDict[key].value<=UnityEngine.Time.deltaTime)
				{
					RemoveBuff( key);
					UnityRuntimeServices.Update(keys_enumerator, key);
				}
				else
				{
					_buffLeftTimeDict[key].value = _buffLeftTimeDict[key].value - UnityEngine.Time.deltaTime;
					UnityRuntimeServices.Update(keys_enumerator, key);
				}
			}
			if (this._particleEffect!=null)
			{
				// The effect follows the player every frame, offset 5 units down and 10 units
				// along negative z, the same placement used when it is created.
				this._particleEffect.transform.position = this._player.GetPosition();
				Vector3 effectPosition = this._particleEffect.transform.position;
				effectPosition.y = effectPosition.y + YBias;
				this._particleEffect.transform.position = effectPosition;
				effectPosition = this._particleEffect.transform.position;
				effectPosition.z = effectPosition.z + ZBias;
				this._particleEffect.transform.position = effectPosition;
			}
		}
		
		public virtual void ClearBuffs()
		{
			_buffLeftTimeDict.Clear();
			// Clearing the dictionary alone would leave the bonuses in place, so all eight player
			// fields are zeroed explicitly.
			_player.BUFF_PISTOL_ATTACK_UP.value =0;
			_player.BUFF_SHOTGUN_ATTACK_UP.value =0;
			_player.BUFF_AUTOGUN_ATTACK_UP.value =0;
			_player.BUFF_SNIPER_ATTACK_UP.value =0;
			_player.BUFF_NEAR_ATTACK_UP.value =0;
			_player.BUFF_RPG_ATTACK_UP.value =0;
			_player.BUFF_PLACE_ATTACK_UP.value =0;
			_player.BUFF_THROWER_ATTACK_UP.value =0;
			if (_particleEffect)
			{
				UnityEngine.Object.Destroy(_particleEffect);
				// Set to null so that the next ApplyBuff instantiates a fresh effect.
				_particleEffect = null;
			}
		}
		
		/// <summary>
		/// An unrecognised weaponType returns before any timer or effect is touched. Applying the
		/// same type again overwrites both its value and its remaining time rather than adding to
		/// them.
		/// </summary>
		public virtual void ApplyBuff(string weaponType, float time, float value)
		{
			switch (weaponType)
			{
			case "pistol":
				_player.BUFF_PISTOL_ATTACK_UP.value =value;
				break;
			case "shotgun":
				_player.BUFF_SHOTGUN_ATTACK_UP.value =value;
				break;
			case "autogun":
				_player.BUFF_AUTOGUN_ATTACK_UP.value =value;
				break;
			case "sniper":
				_player.BUFF_SNIPER_ATTACK_UP.value =value;
				break;
			case "near":
				_player.BUFF_NEAR_ATTACK_UP.value =value;
				break;
			case "rpg":
				_player.BUFF_RPG_ATTACK_UP.value =value;
				break;
			case "place":
				_player.BUFF_PLACE_ATTACK_UP.value =value;
				break;
			case "throw":
				_player.BUFF_THROWER_ATTACK_UP.value =value;
				break;
			default:
				return;
			}
			if (this._particleEffect==null)
			{
				this._particleEffect = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AttackUpBuffPossiveSkill.EffectPath)as GameObject))));
				this._particleEffect.transform.position = this._player.GetPosition();
				Vector3 effectPosition = this._particleEffect.transform.position;
				effectPosition.y = effectPosition.y + YBias;
				this._particleEffect.transform.position = effectPosition;
				effectPosition = this._particleEffect.transform.position;
				effectPosition.z = effectPosition.z + ZBias;
				this._particleEffect.transform.position = effectPosition;
				// The ring and its DarknessFlash child both use the shared render queue value from
				// ParticleData.
				this._particleEffect.transform.renderer.materials[0].renderQueue =  ParticleData.PureParticleRenderQueue;
				this._particleEffect.transform.Find("DarknessFlash").renderer.materials[0].renderQueue =  ParticleData.PureParticleRenderQueue;
			}
			else if (this._particleEffect.particleSystem.isStopped)
			{
				// An existing effect that RemoveBuff left stopped is replayed here, together with
				// its DarknessFlash child.
				this._particleEffect.particleSystem.Play();
				this._particleEffect.transform.Find("DarknessFlash").particleSystem.Play();
			}
			_buffLeftTimeDict[weaponType] =  new SafeFloat(time);
		}
		
		protected virtual void RemoveBuff(string weaponType)
		{
			// Removing an absent key does nothing to the dictionary, and the matching field is
			// still zeroed below.
			var removed = _buffLeftTimeDict.Remove(weaponType);
			switch (weaponType)
			{
			case "pistol":
				_player.BUFF_PISTOL_ATTACK_UP.value =0;
				break;
			case "shotgun":
				_player.BUFF_SHOTGUN_ATTACK_UP.value =0;
				break;
			case "autogun":
				_player.BUFF_AUTOGUN_ATTACK_UP.value =0;
				break;
			case "sniper":
				_player.BUFF_SNIPER_ATTACK_UP.value =0;
				break;
			case "near":
				_player.BUFF_NEAR_ATTACK_UP.value =0;
				break;
			case "rpg":
				_player.BUFF_RPG_ATTACK_UP.value =0;
				break;
			case "place":
				_player.BUFF_PLACE_ATTACK_UP.value =0;
				break;
			case "throw":
				_player.BUFF_THROWER_ATTACK_UP.value =0;
				break;
			}
			// The effect is only stopped, not destroyed, and only when this was the last active
			// buff, so overlapping buffs keep it running.
			if (_buffLeftTimeDict.Count==0)
			{
				if (this._particleEffect!=null)
				{
					this._particleEffect.particleSystem.Stop();
					this._particleEffect.transform.Find("DarknessFlash").particleSystem.Stop();
				}
			}
		}
	}
