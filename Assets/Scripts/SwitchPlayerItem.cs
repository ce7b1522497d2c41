/*
 * Phone item that, when applied, passes SwitchDuration to the in-level friend button's hold and
 * removes itself at once. The constructor only queues the outline animation.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class SwitchPlayerItem : BaseItem {
	public SwitchPlayerItem( Transform staticObjTransform,int initBezierLineIndex,int targetBezierLineIndex,int activeLaneIndex, bool showHelper) : base(staticObjTransform,StaticObjectData.ItemSwitchPlayer,initBezierLineIndex,targetBezierLineIndex,activeLaneIndex,showHelper){
		AnimationState animationState = _staticObjTransform.animation.PlayQueued("item_outline");
	}
	[System.NonSerialized]
	public static float SwitchDuration= 30;
	
	public override string GetSoundPath(){
		return "Audio/Sound/Item/Telephone";
	}
	
	public override void ApplyEffect( BasicPlayer playerTarget){
		ShowFriendButton();
		RemoveItem();
	}
	
	public virtual void ShowFriendButton(){
		InLevelFriendButton helper = MonoBasicLevel.levelManager.GetInLevelUI().GetFriendButton();
		// The item keeps no timer of its own; the duration is handed to the button as is.
		helper.UpdateHold(SwitchDuration);
	}
}
