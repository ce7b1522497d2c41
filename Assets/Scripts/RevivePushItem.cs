/*
 * Revive item that carries a holy-field effect and, when applied, gives the player a push-back
 * skill for ReviveDuration seconds. The constructor spawns the field as a child of the item and
 * shows the helper itself. ApplyEffect starts the coroutine, remembers the player so UpdateState
 * can keep the inner effect on them while active, and tears down the outer aura and the shadow.
 * The coroutine's first step reinitialises the player, adjusts the can-not-attack count, updates
 * the weapon and creates the skill, then waits. Its second step reverses these and destroys the
 * field.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using System.Collections.Generic;

[System.Serializable]
public class RevivePushItem : BaseItem {
	
	private Transform _holyFieldTrans;
	private Transform _innerTrans; 
	private BasicPlayer _player;
	/// <summary>
	/// The base always receives false for showHelper. The helper is shown by the body below, when
	/// showHelper is true.
	/// </summary>
	public RevivePushItem( Transform staticObjTransform, int initBezierLineIndex,int targetBezierLineIndex,int activeLaneIndex, bool showHelper) : base(staticObjTransform,StaticObjectData.ItemRevivePush,initBezierLineIndex,targetBezierLineIndex,activeLaneIndex,false){
		_holyFieldTrans = ((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/HolyFieldArea2") as GameObject)).transform;
		_holyFieldTrans.position=_staticObjTransform.position;
		_holyFieldTrans.parent = _staticObjTransform;
		// Both aura circles are given the shared particle render queue value.
		_holyFieldTrans.Find("HolyFieldArea_AuraCircle").renderer.material.renderQueue =ParticleData.ParticleRenderQueue;
		_holyFieldTrans.Find("HolyFieldArea_AuraCircle2").renderer.material.renderQueue =ParticleData.ParticleRenderQueue;
		_innerTrans= _holyFieldTrans.Find("HolyFieldArea2");
	    if (showHelper)
        {
			MonoBasicLevel.levelManager.GetInLevelUI().ShowHelperAt(_staticObjTransform.position);
		}
	}
	[System.NonSerialized]
	public static float ReviveDuration= 20;
	
	public override string GetSoundPath(){
		return "Audio/Sound/Item/MagicCircle";
	}
	
	public override void ApplyEffect( BasicPlayer playerTarget){
	    Coroutine coroutine =MonoBasicLevel.levelManager.basicLevel.StartCoroutine(RevivePushCoroutine(playerTarget));
	    // UpdateState reads _player while the item is active; it stays null until this method
	    // runs.
	    _player=playerTarget;
	    _holyFieldTrans.Find("HolyFieldArea_AuraCircle").particleSystem.Stop();
	    Object.Destroy(_holyFieldTrans.Find("HolyFieldArea_AuraCircle2").gameObject);
	    _shadow.MarkForDestruction(); _shadow = null;
	}
	
	public override void UpdateState(){
		base.UpdateState();
		if(_currentState == StateActive ){
			_innerTrans.position=_player.GetTransform().position;
		}
	}
	
	public virtual IEnumerator RevivePushCoroutine( BasicPlayer playerTarget) {
		return new RevivePushRoutine(playerTarget, this).GetEnumerator();
	}
	
	[System.Serializable]
	internal sealed class RevivePushRoutine : GenericGenerator<Coroutine> {
	    internal BasicPlayer Player;
	    internal RevivePushItem Owner;
		public RevivePushRoutine(BasicPlayer player, RevivePushItem owner) {
		  this.Player = player;
		  this.Owner = owner;

		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
			return new RevivePushEnumerator(Player, Owner);
		}
		
		[System.Serializable]
		internal sealed class RevivePushEnumerator : GenericGeneratorEnumerator<Coroutine> , System.Collections.IEnumerator {
			internal BasicPlayer Player;
			internal RevivePushItem Owner;
			public RevivePushEnumerator(BasicPlayer  player, RevivePushItem  owner) {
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
				   // Passing true here pairs with the false passed in the first step, so the two
				   // calls must stay matched.
				   Player.AdjustCanNotAttackCount( true);
				   Player.ReleasePushBackSkill();
				   Player.ResetFlashers();
				   // The inner effect that UpdateState moves is a child of this field, so it is
				   // destroyed with it.
				   Object.Destroy(Owner._holyFieldTrans.gameObject);
				   Owner.RemoveItem();
				   YieldDefault(1);
				   return false;
				 }

				 default: {
				   Player.InitializeRuntimeState();
				   Player.AdjustCanNotAttackCount( false);
				   Player.UpdateCurrentWeapon();
				   Player.CreatePushBackSkill();
				   Player.ActivateBlessedEffect( 4);
				   return Yield(2, MonoBasicLevel.levelManager.basicLevel.StartCoroutine(Owner.WaitForDuration( RevivePushItem.ReviveDuration) ));
				 }

				}
			}

		}
	}
}
