using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

	/// <summary>
	/// The turret (wingman) passive: one wingman per auto-missile source flies with the player.
	/// While no wingman has found a target for ies seconds, the wingmen put on a show: orbiting
	/// one way, then the other, then the scripted sequence, changing every ShowStepTime seconds.
	/// A friend player's wingmen only hover.
	/// </summary>
	[System.Serializable()]
	public class WingmanPossiveSkill
	{
		/// <summary>
		/// Seconds the owner must go without a target before a show starts.
		/// </summary>
		[System.NonSerialized()]
		public static float ies = 5F;
		
		/// <summary>
		/// Show ids: hovering in place, orbiting forward, orbiting backward, the scripted sequence.
		/// </summary>
		[System.NonSerialized()]
		public static int iet = 1;
		
		[System.NonSerialized()]
		public static int ieu = 2;
		
		[System.NonSerialized()]
		public static int iev = 3;
		
		[System.NonSerialized()]
		public static int iew = 4;
		
		[System.NonSerialized()]
		public static float ShowStepTime = 4F;
		
		public float _ownerStayTime;
		
		private BasicPlayer _player;
		
		private List<BaseWingman> _wingmen;
		
		private bool _isFriend;
		
		public WingmanPossiveSkill(BasicPlayer player)
		{
			this._player = player;
			this._wingmen = new List<BaseWingman>();
			this._ownerStayTime = 0;
			this._isFriend = false;
		}
		
		public virtual void AddWingman(int wingmanID)
		{
			this._wingmen.Add(MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnWingman(wingmanID, this._player));
		}
		
		public virtual void SetFriend()
		{
			this._isFriend = true;
		}
		
		public virtual void Update()
		{
			this._ownerStayTime += UnityEngine.Time.deltaTime;
			int showID = 0;
			if (this._ownerStayTime >= WingmanPossiveSkill.ies)
			{
				if (this._isFriend)
				{
					showID = WingmanPossiveSkill.iet;
				}
				else
				{
					int step = ((int)((this._ownerStayTime - WingmanPossiveSkill.ies) / WingmanPossiveSkill.ShowStepTime)) % 3;
					showID = step == 0 ? WingmanPossiveSkill.ieu : (step == 1 ? WingmanPossiveSkill.iev : WingmanPossiveSkill.iew);
				}
			}
			for (int i = 0; i < this._wingmen.Count; i++)
			{
				if (this._wingmen[i] != null)
				{
					this._wingmen[i]._specialShowID = showID;
				}
			}
		}
		
		public virtual void Reset()
		{
			this._ownerStayTime = 0;
			for (int i = 0; i < this._wingmen.Count; i++)
			{
				if (this._wingmen[i] != null)
				{
					this._wingmen[i]._specialShowID = 0;
				}
			}
		}
	}
