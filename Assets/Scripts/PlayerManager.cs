using System;
using System.Collections.Generic;
using UnityEngine;
using Combat;

/// <summary>
/// Holds the players of a level: the own side (the main player, and the friend who assists it)
/// and the enemy side of a PvP level. LevelManagerV2 creates the players through it, updates
/// them every frame and releases them with the scene. Runtime ids (the players' hit forces) are
/// given out per side, so a player is found again by id.
/// </summary>
[Serializable]
public class PlayerManager
{
	[NonSerialized]
	public static int OwnRuntimeIdBase = 1;
	[NonSerialized]
	public static int EnemyRuntimeIdBase = 101;
	/// <summary>
	/// Seconds a called friend stays in action.
	/// </summary>
	[NonSerialized]
	public static float FriendActiveTime = 10f;

	private List<BasicPlayer> _ownList;
	private List<BasicPlayer> _enemyList;
	private bool _switchEnabled;
	private bool _friendActive;
	private float _friendTimeLeft;

	public PlayerManager()
	{
		_ownList = new List<BasicPlayer>();
		_enemyList = new List<BasicPlayer>();
		_switchEnabled = true;
		_friendActive = false;
		_friendTimeLeft = 0;
	}

	/// <summary>
	/// Creates a player of the own side and gives its index there. The first one is the main
	/// player; any later one is the friend who assists the player at assistIndex.
	/// </summary>
	public virtual int __n36a9e7f1c95b82ffb99743e0(int expLevel, int roleIID, int[] costumeIIDList, int[] weaponIIDList, int[] possiveIIDList, int badgeIID, int[] costumeLevelList, int[] weaponLevelList, int[] possiveLevelList, int badgeLevel, int[] costumeStarList, int[] weaponStarList, int[] possiveStarList, int[,] costumePropLevelMap, int[,] weaponPropLevelMap, int[,] possivePropLevelMap, int startX, int startZ, bool isLocal, int assistIndex)
	{
		bool isFriend = _ownList.Count > 0 && assistIndex < _ownList.Count;
		BasicPlayer player = new BasicPlayer(expLevel, roleIID, costumeIIDList, weaponIIDList, possiveIIDList, badgeIID, costumeLevelList, weaponLevelList, possiveLevelList, badgeLevel, costumeStarList, weaponStarList, possiveStarList, costumePropLevelMap, weaponPropLevelMap, possivePropLevelMap, startX, startZ, isLocal, isFriend, OwnRuntimeIdBase + _ownList.Count);
		_ownList.Add(player);
		return _ownList.Count - 1;
	}

	/// <summary>
	/// Creates a player of the enemy side of a PvP level and gives its index there.
	/// </summary>
	public virtual int __n7cb7c4547cf2653590d7a9ac(int expLevel, int roleIID, int[] costumeIIDList, int[] weaponIIDList, int[] possiveIIDList, int badgeIID, int[] costumeLevelList, int[] weaponLevelList, int[] possiveLevelList, int badgeLevel, int[] costumeStarList, int[] weaponStarList, int[] possiveStarList, int[,] costumePropLevelMap, int[,] weaponPropLevelMap, int[,] possivePropLevelMap, int startX, int startZ, bool isLocal, int assistIndex)
	{
		EnemyPlayer player = new EnemyPlayer(expLevel, roleIID, costumeIIDList, weaponIIDList, possiveIIDList, badgeIID, costumeLevelList, weaponLevelList, possiveLevelList, badgeLevel, costumeStarList, weaponStarList, possiveStarList, costumePropLevelMap, weaponPropLevelMap, possivePropLevelMap, startX, startZ, isLocal, false, EnemyRuntimeIdBase + _enemyList.Count);
		_enemyList.Add(player);
		return _enemyList.Count - 1;
	}

	public virtual BasicPlayer __n83891d7fe85c33e52c8b4e58(int index) { return GetAt(_ownList, index); }
	public virtual BasicPlayer __n2b4c342f5433ebe591a1da77(int index) { return GetAt(_enemyList, index); }

	/// <summary>
	/// The main player.
	/// </summary>
	public virtual BasicPlayer __n77adfc95029e73b173f60e55() { return GetAt(_ownList, 0); }
	public virtual BasicPlayer GetCurrentPlayer() { return __n77adfc95029e73b173f60e55(); }

	/// <summary>
	/// The friend of the main player, or null when none came along.
	/// </summary>
	public virtual BasicPlayer __nffe679bb831c95b67dc17819() { return GetAt(_ownList, 1); }
	public virtual BasicPlayer __ne77b9a9ae9e30b0dbdb6f510() { return __nffe679bb831c95b67dc17819(); }

	/// <summary>
	/// The first player of the enemy side.
	/// </summary>
	public virtual BasicPlayer __nf299791cddd3d6664f667084() { return GetAt(_enemyList, 0); }

	/// <summary>
	/// The living NPC nearest to the main player, or null when there is none.
	/// </summary>
	public virtual IAttackerUnit __n4bf5122f344554c53bde2ebb()
	{
		BasicPlayer player = __n77adfc95029e73b173f60e55();
		if (player == null) return null;
		BaseNPC nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (BaseNPC npc in MonoBasicLevel.levelManager.GetNpcManager().GetList())
		{
			if (npc == null || npc.IsKilled()) continue;
			float distance = (npc.GetPosition() - player.GetPosition()).sqrMagnitude;
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearest = npc;
			}
		}
		return nearest;
	}

	/// <summary>
	/// True when a friend came along and may be called now.
	/// </summary>
	public virtual bool __nbeead77994cf573341ec17b5() { return _switchEnabled && __nffe679bb831c95b67dc17819() != null; }

	/// <summary>
	/// True while the called friend is in action.
	/// </summary>
	public virtual bool __n2f0fd1e89b8de1d57292742e() { return _friendActive; }

	/// <summary>
	/// Calls the friend into action; heldTime is how long the call was held, which the friend's
	/// time in action is shortened by.
	/// </summary>
	public virtual void __n4bf5122f344554c53bde2ebb(float heldTime)
	{
		if (!__nbeead77994cf573341ec17b5()) return;
		_friendActive = true;
		_friendTimeLeft = Mathf.Max(0f, FriendActiveTime - heldTime);
	}

	public virtual void SetSwitchEnabled(bool enabled) { _switchEnabled = enabled; }

	/// <summary>
	/// Every frame: every player updates, and the called friend's time runs out.
	/// </summary>
	public virtual void __ndbc1b4c900ffe48d575b5da5()
	{
		for (int i = 0; i < _ownList.Count; i++) _ownList[i].UpdatePlayer();
		for (int i = 0; i < _enemyList.Count; i++) _enemyList[i].UpdatePlayer();
		if (_friendActive)
		{
			_friendTimeLeft -= Time.deltaTime;
			if (_friendTimeLeft <= 0) _friendActive = false;
		}
	}

	/// <summary>
	/// Lets go of every player when the level's scene is released.
	/// </summary>
	public virtual void __n8f11b05da785e43e713d0377()
	{
		_ownList.Clear();
		_enemyList.Clear();
		_friendActive = false;
		_friendTimeLeft = 0;
	}

	public virtual List<BasicPlayer> GetList() { return _ownList; }
	public virtual List<BasicPlayer> GetSubList() { return _enemyList; }

	/// <summary>
	/// The player of either side whose runtime id (hit force) is id, or null.
	/// </summary>
	public virtual BasicPlayer GetPlayerById(int id)
	{
		BasicPlayer player = FindById(_ownList, id);
		return player != null ? player : FindById(_enemyList, id);
	}

	public virtual BasicPlayer GetBasicPlayerFromOwn(int id) { return FindById(_ownList, id); }
	public virtual BasicPlayer GetBasicPlayerFromEnemy(int id) { return FindById(_enemyList, id); }
	public virtual BasicPlayer getPlayerByInstantId(int id) { return GetBasicPlayerFromOwn(id); }
	public virtual BasicPlayer getEnemyByInstantId(int id) { return GetBasicPlayerFromEnemy(id); }

	private static BasicPlayer GetAt(List<BasicPlayer> list, int index)
	{
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	private static BasicPlayer FindById(List<BasicPlayer> list, int id)
	{
		for (int i = 0; i < list.Count; i++) if (list[i].GetHitForce() == id) return list[i];
		return null;
	}
}
