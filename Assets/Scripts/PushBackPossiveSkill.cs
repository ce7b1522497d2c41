/*
 * Periodically checks for living targets near the player and triggers the player's push-back skill
 * when one is within PushBackRange, in addition to the per-frame behaviour of UnTouchPossiveSkill.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;

	[System.Serializable()]
	public class PushBackPossiveSkill : UnTouchPossiveSkill
	{
		[System.NonSerialized()]
		public static float PushBackRange = 200;
		
		[System.NonSerialized()]
		public static float PushBackDistance = 200;
		
		[System.NonSerialized()]
		public static float checkCycleTime = 0.3F;
		
		private BasicPlayer _player;
		
		private float _timer;
		
		public PushBackPossiveSkill(BasicPlayer player) : base( player.GetTransform())
		{
			_player =  player;
		}
		
		public override void Update()
		{
			base.Update();
			_timer += UnityEngine.Time.deltaTime;
			// The timer resets only when a push-back fires. So once 0.3 s pass without a target,
			// the check runs every frame until one is found.
			if (_timer>checkCycleTime)
			{
				if (this.DistMonitor())
				{
					this._player.ActivatePushBackSkill();
					_timer = 0;
				}
			}
		}
		
		private bool DistMonitor() 
		{
			// The target types depend on whether the player is a special type. Dead entities are
			// skipped, and the first living one closer than 200 returns true.
			var aCollisionList = CollisionManager.GetNearbyEntities(EntityData.GetTargetTypes(this._player.IsSpecialType()));
			for (var i = 0; i < aCollisionList.Count; i++)
			{
				if(!aCollisionList[i].IsAlive())
				{
					continue;
				}
				if (CollisionManager.DistanceBetween(_player, aCollisionList[i])<PushBackRange)
				{
					return true;
				}
			}
			return false;
		}
	}
