/*
 * Traffic-light item that halts busy NPCs once the player crosses its x position. The constructor
 * records which side the player starts on. While the item is idle, UpdateState triggers it when
 * the current player passes to the other side of the item's transform. The triggered coroutine
 * plays the red animation, stops and halts each busy NPC for HaltDuration seconds, and waits that
 * same time. It then shows a helper at the item's position and removes the item.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using System.Collections.Generic;

[System.Serializable]
public class NPCHaltItem : BaseItem {
	
	private bool _checkPlayerOnRightSide;
	
	[System.NonSerialized]
	public static float HaltDuration= 20;

	/// <summary>
	/// The item waits for the player to cross it from the side the player stands on when it is
	/// placed.
	/// </summary>
	public NPCHaltItem(Transform objTransform, int x, int z, int runtimeID, bool showHelper) : base(objTransform, StaticObjectData.ITEM_TYPE_NPCHALT, x, z, runtimeID, showHelper) {
		// The starting side is taken against the x argument, while UpdateState compares against
		// the transform's x. For example, with x = 10 and the player at 8 the flag is true, and
		// the item fires once the player's x exceeds the transform's x.
		_checkPlayerOnRightSide = MonoBasicLevel.levelManager.GetPlayer().GetPosition().x <= x;
	}
	
	public override string GetSoundPath(){
		return "Audio/Sound/Item/TrafficLight";
	}
	
	public override void UpdateState(){
		base.UpdateState();
		// The crossing is checked only while the state is StateIdle; in any other state this
		// method does nothing beyond the base update.
		if(_currentState != StateIdle ){
			return;
		}
		BasicPlayer player= MonoBasicLevel.levelManager.GetPlayerManager().GetCurrentPlayer();
		float playerPosX= player.GetPosition().x;
		
		if(_checkPlayerOnRightSide){
			if(playerPosX > _staticObjTransform.position.x ){
                TriggerItem( player);
			}
		}else{
			if(playerPosX < _staticObjTransform.position.x ){
                TriggerItem( player);
			}	
		}
	}
	
	public override bool AllowsRepeatUse(){
		return false;
	}
	
	public override void ApplyEffect( BasicPlayer playerTarget){
        Coroutine coroutine= MonoBasicLevel.levelManager.basicLevel.StartCoroutine(HaltCoroutine(playerTarget));
    }
	
	public virtual IEnumerator HaltCoroutine( BasicPlayer playerTarget) {
		return new HaltRoutine(this).GetEnumerator();
	}
		
	[System.Serializable]
	internal sealed class HaltRoutine : GenericGenerator<Coroutine> {
	    internal NPCHaltItem Owner;
		public HaltRoutine(NPCHaltItem owner) {
		  this.Owner = owner;

		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
			return new HaltEnumerator( Owner);
		}
		
		[System.Serializable]
		internal sealed class HaltEnumerator : GenericGeneratorEnumerator<Coroutine> , System.Collections.IEnumerator {
			internal System.Collections.Generic.List<BaseNPC> npcs;
			internal int index;
			internal NPCHaltItem Owner;
			public HaltEnumerator(NPCHaltItem owner) {
			  this.Owner = owner;
			}

			public override bool MoveNext() {
				switch (_state) {
				 case 1: {
				   return false;
				 }

				 case 2: {
				   // The transform may be gone after the wait, so the helper is shown only while
				   // it still exists. The item is removed either way.
				   if(Owner._staticObjTransform)   MonoBasicLevel.levelManager.GetInLevelUI().ShowHelperAt(
				       Owner._staticObjTransform.position
				   );
				   Owner.RemoveItem();
				   YieldDefault(1);
				   return false;
				 }

				 default: {
				   if(Owner._staticObjTransform){
				   bool __temp_playing= Owner._staticObjTransform.animation.Play("traffic_red");
				   }
				   npcs = MonoBasicLevel.levelManager.GetNpcManager().GetNPCList();
				   index= 0;
				   while ( index< npcs.Count ){
				       // Only NPCs reporting busy are stopped and halted; the others are left as
				       // they are.
				       if(npcs[index].IsBusy()){
				   npcs[index].StopMoving();
				           npcs[index].Halt(
				               NPCHaltItem.HaltDuration ,
				               0
				           );
				       }
				   		index++;
				   }
				   // The wait equals the halt length, so the item is removed at about the time the
				   // NPCs' halt runs out.
				   return Yield(2, MonoBasicLevel.levelManager.basicLevel.StartCoroutine(Owner.WaitForDuration( NPCHaltItem.HaltDuration) ));
				 }

				}
			}

		}
	}
}
