/*
 * Pickup that gives each weapon state unlimited ammo for AmmoDuration seconds. Unless the effect
 * is already active, applying it starts a coroutine, and the pickup is removed either way. The
 * coroutine first waits for a text effect. It then saves and sets each weapon state's unlimited
 * flag, moves the player off fists, shows the friend button and counts elapsed time once per
 * frame. When the time is up it hides the button and restores every saved flag.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[System.Serializable]
public class UnlimitAmmoItem : BaseItem {
    
    public UnlimitAmmoItem(Transform staticObjTransform, int initBezierLineIndex, int targetBezierLineIndex, int activeLaneIndex, bool showHelper) : base(staticObjTransform, StaticObjectData.ItemUnlimitAmmo, initBezierLineIndex, targetBezierLineIndex, activeLaneIndex, showHelper){
		AnimationState animationState = _staticObjTransform.animation.PlayQueued("item_outline");
	}
	
	[System.NonSerialized]
	public static float AmmoDuration= 20;
	
	public override string GetSoundPath(){
		return "Audio/Sound/Item/Dong";
	}
	
	public override void ApplyEffect( BasicPlayer playerTarget){
        if(!IsAlreadyActive()){
             MonoBasicLevel.levelManager.basicLevel.StartCoroutine(UnlimitAmmoCoroutine( playerTarget));
        }
        RemoveItem();
    }
	
	public virtual IEnumerator UnlimitAmmoCoroutine( BasicPlayer playerTarget) {
		return new AmmoRoutine(playerTarget, this).GetEnumerator();
	}
	
	[System.Serializable]
	internal sealed class AmmoRoutine : GenericGenerator<Coroutine> {
	    internal BasicPlayer Player;
	    internal UnlimitAmmoItem Owner;
		public AmmoRoutine(BasicPlayer player, UnlimitAmmoItem owner) {
		  this.Player = player;
		  this.Owner = owner;

		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
			return new AmmoEnumerator(Player, Owner);
		}
		
		[System.Serializable]
		internal sealed class AmmoEnumerator : GenericGeneratorEnumerator<Coroutine> , System.Collections.IEnumerator {
			internal BasePlayerState[] playerStates;
			internal bool[] savedStates;
			internal int index;
			internal bool wasEnabled;
			internal bool friendButtonVisible;
			internal float elapsed;
			internal BasicPlayer Player;
			internal UnlimitAmmoItem Owner;
			public AmmoEnumerator(BasicPlayer  player, UnlimitAmmoItem  owner) {
			  this.Player = player;
			  this.Owner = owner;
			}

			public override bool MoveNext() {
				switch (_state) {
				 case 1: {
				   return false;
				 }

				 case 2: {
				   playerStates = Player.GetWeaponStates();
				   // There is one saved flag per weapon state, index-aligned with playerStates, so
				   // the restore loop later puts back each state's own prior value.
				   savedStates= new bool[playerStates.Length];
				   index = default(int);
				   wasEnabled = default(bool);
				   index=0;
				   while ( index< playerStates.Length ){
				      wasEnabled = (savedStates[index]= playerStates[index].IsUnlimitedAmmo());
				   playerStates[index].SetUnlimitedAmmo(true);
				   		index++;
				   }
				   // A player currently in the fist state is moved to a weapon state.
				   if(RuntimeServices.EqualityOperator(Player.GetFistState() , Player.GetCurrentState())){
				   		Player.SwitchToWeapon();
				   }
				   friendButtonVisible=true;
				   MonoBasicLevel.levelManager.GetInLevelUI().SetFriendButtonVisible( true);
				   Player.ActivateBlessedEffect( 1);
				   elapsed=0;
				   // The first frame of counting runs within this step. Later frames resume at
				   // state 3, which only calls UpdateAmmoEffect again.
				   return UpdateAmmoEffect();
				 }

				 case 3: {
				   return UpdateAmmoEffect();
				 }

				 default: {
				   Owner.BeginEffect();
				   return Yield(2, MonoBasicLevel.levelManager.basicLevel.StartCoroutine(Owner.ShowTextEffect("StaticObject/TextShi") ));
				 }

				}
			}

			/// <summary>
			/// Runs one frame of the effect. While elapsed is under AmmoDuration, it shows the
			/// friend button only while this player is the level's current player, adds the frame
			/// time and yields a one-frame wait. Otherwise it ends the effect. With the 20-second
			/// default at 60 frames per second, this runs about 1200 times.
			/// </summary>
			private bool UpdateAmmoEffect() {
				   if(elapsed < UnlimitAmmoItem.AmmoDuration){
				   // friendButtonVisible caches the last value sent to the UI, so
				   // SetFriendButtonVisible is called only when the current player changes.
				   if(friendButtonVisible){
				       if(!RuntimeServices.EqualityOperator(Player , MonoBasicLevel.levelManager.GetPlayer() ) ){
				   MonoBasicLevel.levelManager.GetInLevelUI().SetFriendButtonVisible( false);
				       friendButtonVisible = false;
				       }
				   }
				   if(!friendButtonVisible){
				       if(RuntimeServices.EqualityOperator(Player , MonoBasicLevel.levelManager.GetPlayer() ) ){
				   MonoBasicLevel.levelManager.GetInLevelUI().SetFriendButtonVisible( true);
				       friendButtonVisible = true;
				       }
				   }
				   elapsed+=Time.deltaTime;
				   return Yield(3, MonoBasicLevel.levelManager.basicLevel.StartCoroutine(Owner.WaitOneFrame() ));
				   }else{
				   // Restoring uses the flags saved in step 2, so a weapon state that already had
				   // unlimited ammo keeps it.
				   MonoBasicLevel.levelManager.GetInLevelUI().SetFriendButtonVisible( false);
				   Player.DeactivateBlessedEffect();
				   index=0;
				   while ( index< playerStates.Length ){
				   playerStates[index].SetUnlimitedAmmo(savedStates[index]);
				   		index++;
				   }
				   Owner.EndEffect();
				   YieldDefault(1);
				   return false;
				   }
			}

		}
	}
}
