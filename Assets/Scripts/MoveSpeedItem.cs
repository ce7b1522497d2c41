/*
 * Pickup that temporarily raises the player's speed. Applying it starts a coroutine on the level
 * object unless the effect is already active, and the pickup is removed either way. The
 * coroutine's first step saves the player's speed bonus and countdown ratio, adds 1 to the bonus,
 * pins the ratio at 0.99 and waits SpeedUpDuration seconds. Its second step restores both saved
 * values and ends the effect.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using System.Collections.Generic;

[System.Serializable]
public class MoveSpeedItem : BaseItem {
    public MoveSpeedItem( Transform staticObjTransform, int initBezierLineIndex, int targetBezierLineIndex, int activeLaneIndex, bool showHelper) : base(staticObjTransform,StaticObjectData.ItemMoveSpeed, initBezierLineIndex, targetBezierLineIndex, activeLaneIndex, showHelper){
		_staticObjTransform.animation.PlayQueued("item_outline");
	}
	
	[System.NonSerialized]
	public static float SpeedUpDuration= 15;
	
	public override string GetSoundPath(){
		return "Audio/Sound/NPCEffect/MotoAccelerate";
	}
	
	public override void ApplyEffect( BasicPlayer playerTarget){
        // When IsAlreadyActive reports true the pickup is only consumed, so a second pickup adds
        // no further boost and no extra time by this path.
        if(!IsAlreadyActive()){
             MonoBasicLevel.levelManager.basicLevel.StartCoroutine(SpeedUpCoroutine( playerTarget));
        }
        RemoveItem();
    }
	
	public virtual IEnumerator SpeedUpCoroutine( BasicPlayer playerTarget) {
		return new SpeedUpRoutine(playerTarget, this).GetEnumerator();
	}
	
	[System.Serializable]
	internal sealed class SpeedUpRoutine :  GenericGenerator<Coroutine> {
	    internal BasicPlayer Player;
	    internal MoveSpeedItem Owner;
		public SpeedUpRoutine(BasicPlayer  player, MoveSpeedItem owner) {
		  this.Player = player;
		  this.Owner = owner;

		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
			return new SpeedUpEnumerator( Player, Owner);
		}
		
		[System.Serializable]
		internal sealed class SpeedUpEnumerator : GenericGeneratorEnumerator<Coroutine> , System.Collections.IEnumerator {
			internal float savedSpeedUp;
			internal float savedCountDownRatio;
			internal BasicPlayer Player;
			internal MoveSpeedItem Owner;
			public SpeedUpEnumerator(BasicPlayer  player, MoveSpeedItem owner) {
			  this.Player = player;
			  this.Owner = owner;
			}

			public override bool MoveNext() {
				switch (_state) {
				 case 1: {
				   return false;
				 }

				 case 2: {
				   Player.DeactivateBlessedEffect();
				   // The saved values are written back rather than 1 being subtracted, so any
				   // change made to these values during the boost is overwritten. For example, a
				   // bonus of 0.5 becomes 1.5 for the duration and returns to 0.5 afterwards.
				   Player.SPD_UP.value = savedSpeedUp;
				   Player.CNT_DOWN_RATIO.value = savedCountDownRatio;
				   Owner.EndEffect();
				   YieldDefault(1);
				   return false;
				 }

				 default: {
				   Owner.BeginEffect();
				   savedSpeedUp = Player.SPD_UP.value;
				   savedCountDownRatio = Player.CNT_DOWN_RATIO.value;
				   Player.SPD_UP.value =  Player.SPD_UP.value + 1f;
				   Player.CNT_DOWN_RATIO.value = 0.99f;
				   Player.ActivateBlessedEffect( 2);
				   return Yield(2, MonoBasicLevel.levelManager.basicLevel.StartCoroutine(Owner.WaitForDuration( MoveSpeedItem.SpeedUpDuration) ));
				 }

				}
			}

		}
	}
}
