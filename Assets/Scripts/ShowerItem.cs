/*
 * Bathtub item that hides the player for one play of the tub animation and then restores health
 * and ammo. The constructor spawns the tub under the item, starts its animation frozen at speed 0
 * and stores the clip length as the bath time; ApplyEffect sets the speed to 1. The coroutine's
 * first step registers an NPC callback that makes NPCs ignore the player. It also makes the player
 * invincible, stops movement and switching, scales the player to zero and moves them onto the
 * item. After the bath time it undoes all of this and starts a fade on the tub; half a second
 * later it destroys the tub and removes the item.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using System.Collections.Generic;

[System.Serializable]
public class ShowerItem : BaseItem {
	
	private Transform _bathTubeTrans;
	private float _bathTime;
	private Animation _bathAnim;
	private Flasher _bathFadeFlasher;
	public ShowerItem( Transform staticObjTransform, int initBezierLineIndex,int targetBezierLineIndex,int activeLaneIndex, bool showHelper) : base(staticObjTransform,StaticObjectData.ItemShower,initBezierLineIndex,targetBezierLineIndex,activeLaneIndex,showHelper){
		_bathTubeTrans = ((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("StaticObject/Bathtub") as GameObject)).transform;
		_bathTubeTrans.position=_staticObjTransform.position;
		_bathTubeTrans.parent = _staticObjTransform;
		_bathAnim = (_bathTubeTrans.Find("Relative/Bathtub").animation);
		// The bath lasts exactly one clip length. For example, a 3-second clip keeps the player
		// hidden for 3 seconds, counted from ApplyEffect.
		_bathTime = _bathAnim.clip.length;
		// Playing at speed 0 holds the tub on its first frame until ApplyEffect sets the speed to
		// 1.
		_bathAnim[((_bathAnim.clip).name)].speed = 0f;
		bool __temp_playing= _bathAnim.Play();
	}
	
	[System.NonSerialized]
	private static Color OpaqueColor= new Color(1f,1f,1f,1f);
	
	[System.NonSerialized]
	private static Color FadedColor= new Color(0.39f,0.39f,0.39f,0f);
	
	public override string GetSoundPath(){
		return "Audio/Sound/Item/Bath";
	}
	
	public override void ApplyEffect( BasicPlayer playerTarget){
	    Coroutine coroutine = MonoBasicLevel.levelManager.basicLevel.StartCoroutine(ShowerCoroutine(playerTarget));
        _bathAnim[((_bathAnim.clip).name)].speed = 1f;
	}
	
	public virtual IEnumerator ShowerCoroutine( BasicPlayer playerTarget) {
		return new ShowerRoutine(playerTarget, this).GetEnumerator();
	}
	
	private void MakeNPCIgnorePlayer( BaseNPC npc){
		npc.IgnorePlayer();
	}
	
	public override void UpdateState(){
		base.UpdateState();
		if(_currentState == StateActive && _bathFadeFlasher != null){
			_bathFadeFlasher.Update();
		}
	}
	
	[System.Serializable]
	internal sealed class ShowerRoutine : GenericGenerator<YieldInstruction> {
	    internal BasicPlayer Player;
	    internal ShowerItem Owner;
		public ShowerRoutine(BasicPlayer player, ShowerItem owner) {
		  this.Player = player;
		  this.Owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator() {
			return new ShowerEnumerator(Player, Owner);
		}
		
		[System.Serializable]
		internal sealed class ShowerEnumerator : GenericGeneratorEnumerator<YieldInstruction> , System.Collections.IEnumerator {
			internal bool hadCallback;
			internal System.Collections.Generic.List<BaseNPC> npcs;
			internal int index;
			internal BasicPlayer Player;
			internal ShowerItem Owner;
			public ShowerEnumerator(BasicPlayer  player, ShowerItem  owner) {
			  this.Player = player;
			  this.Owner = owner;
			}

			public override bool MoveNext() {
				switch (_state) {
				 case 1: {
				   return false;
				 }

				 case 2: {
				   Player.RestoreHpRatio(1f);
				   Player.RestoreAmmoRatio(1f);
				   Player.GetModel().transform.localScale=Vector3.one;
				   Player.SetInvincible(false);
				   Player.AdjustCanNotAttackCount(true);
				   Player.SetCanMove(true);
				   MonoBasicLevel.levelManager.GetPlayerManager().SetSwitchEnabled(true);
				   // Removal is requested with a new delegate over the same method that the first
				   // step added.
				   hadCallback = MonoBasicLevel.levelManager.GetNpcManager().RemoveNPCCallback((new CompilerGenerated.BaseNPCCallable(Owner.MakeNPCIgnorePlayer)));
				   npcs = MonoBasicLevel.levelManager.GetNpcManager().GetNPCList();
				   index = 0;
				   // Each NPC currently in the list is told to stop ignoring the player.
				   while ( index< npcs.Count ){
				   npcs[index].StopIgnoringPlayer();
				   		index++;
				   }
                   // The fade runs at half the usual start and end times. UpdateState drives it
                   // each frame while the item is active and the flasher exists.
                   Owner._bathFadeFlasher = new Flasher(
                       (Owner._bathTubeTrans.Find("Relative/Bathtub/Bathtub_Skin")).renderer ,
                       StaticObjectData.FadeStartColor,
                       StaticObjectData.FadeStartTime *0.5f,
                       StaticObjectData.FadeEndColor,
                       StaticObjectData.FadeEndTime *0.5f,
                       Flasher.ColorFlag
                   );
                   Owner._bathFadeFlasher.Start(Flasher.InfiniteTimes);
                   // The tub stays visible for half a second of fading before step 3 destroys it.
                   return Yield(3, (YieldInstruction)new WaitForSeconds( 0.5f));
				 }

				 case 3: {
                   Owner._bathFadeFlasher.Reset();
				   Object.Destroy(Owner._bathTubeTrans.gameObject);
				   Owner.RemoveItem();
				   YieldDefault(1);
				   return false;
				 }

				 default: {
				   MonoBasicLevel.levelManager.GetNpcManager().AddNPCCallback((new CompilerGenerated.BaseNPCCallable(Owner.MakeNPCIgnorePlayer)));
				   Player.SetInvincible(true);
				   Player.AdjustCanNotAttackCount(false);
				   Player.SetCanMove(false);
				   Player.GetModel().transform.localScale=Vector3.zero;
				   MonoBasicLevel.levelManager.GetPlayerManager().SetSwitchEnabled(false);
				   // The player is placed on the item while scaled to zero and unable to move, and
				   // stays there until step 2.
				   Player.GetTransform().position = Owner._staticObjTransform.position;
				   return Yield(2, (YieldInstruction)MonoBasicLevel.levelManager.basicLevel.StartCoroutine(Owner.WaitForDuration( Owner._bathTime) ));
				 }

				}
			}

		}
	}
}
