using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;

	/// <summary>
	/// The sneak passive: a player not hit for SNEAK_WAIT_TIME seconds sneaks for SNEAK_KEEP_TIME
	/// seconds, healing SNEAK_HP_UP_RATIO of max HP as it starts. A hit ends the sneak and starts
	/// the wait again.
	/// </summary>
	[System.Serializable()]
	public class SneakPossiveSkill
	{
		private BasicPlayer _player;
		
		private float _waitTimeLeft;
		
		private float _keepTimeLeft;
		
		private bool _isSneaking;
		
		public SneakPossiveSkill(BasicPlayer player)
		{
			this._player = player;
			this.ResetState();
		}
		
		public virtual void Update()
		{
			if (this._player.IsDead2())
			{
				return;
			}
			if (this._isSneaking)
			{
				this._keepTimeLeft -= UnityEngine.Time.deltaTime;
				if (this._keepTimeLeft <= 0)
				{
					this.ResetState();
				}
				return;
			}
			this._waitTimeLeft -= UnityEngine.Time.deltaTime;
			if (this._waitTimeLeft <= 0)
			{
				this._isSneaking = true;
				this._keepTimeLeft = this._player.SNEAK_KEEP_TIME.value;
				// AddHp scales by the supply bonus; the heal is SNEAK_HP_UP_RATIO of max HP.
				this._player.AddHp(this._player.GetMaxHp() * this._player.SNEAK_HP_UP_RATIO.value, false);
			}
		}
		
		public virtual void ResetState()
		{
			this._isSneaking = false;
			this._keepTimeLeft = 0;
			this._waitTimeLeft = this._player.SNEAK_WAIT_TIME.value;
		}
	}
