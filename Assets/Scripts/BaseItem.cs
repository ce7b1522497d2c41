using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// An in-level item: it waits idle until it is picked up (or triggered), plays its sound, applies
/// its effect and is removed once the effect says so. States are idle 0, active 1, removed 2 and
/// attackable 3.
/// </summary>
[System.Serializable]
public class BaseItem : BaseStaticObject {
	[System.NonSerialized]
	public static int StateIdle = 0;
	[System.NonSerialized]
	public static int StateActive = 1;
	[System.NonSerialized]
	public static int StateRemoved = 2;
	[System.NonSerialized]
	public static int BaseItemState_attackable = 3;

	/// <summary>
	/// Item types whose effect is running now; kept across items so an effect never stacks, and
	/// cleared by Init when a level starts.
	/// </summary>
	[System.NonSerialized]
	private static List<int> _activeItemTypes = new List<int>();

	protected ShadowParticle _shadow;
	protected AudioSource _activeSound;

	/// <summary>
	/// InitializeVisuals is virtual and runs here, before the subclass constructor body.
	/// </summary>
	public BaseItem(Transform objTransform, int typeID, int x, int z, int runtimeID, bool showHelper) : base(objTransform, typeID, x, z, runtimeID) {
		_currentState = StateIdle;
		InitializeVisuals();
		if (showHelper) {
			MonoBasicLevel.levelManager.GetInLevelUI().ShowHelperAt(_staticObjTransform.position);
		}
	}

	public static void Init() {
		_activeItemTypes.Clear();
	}

	protected virtual void InitializeVisuals() {
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_staticObjTransform);
		_activeSound = (AudioSource)((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset(GetSoundPath()) as GameObject)).GetComponent(typeof(AudioSource));
		_activeSound.loop = false;
	}

	public virtual string GetSoundPath() {
		throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	public virtual void ApplyEffect(BasicPlayer playerTarget) {
		throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	/// <summary>
	/// False for items that are set off another way (crossing a line, running out of HP) and so
	/// are never picked up by touch.
	/// </summary>
	public virtual bool AllowsRepeatUse() {
		return true;
	}

	/// <summary>
	/// True for items that a touch consumes.
	/// </summary>
	public virtual bool CanBeDestroyed() {
		return true;
	}

	public virtual bool CanPick() {
		return _currentState == StateIdle && AllowsRepeatUse() && CanBeDestroyed();
	}

	public virtual void PickupItem(BasicPlayer playerTarget) {
		if (!CanPick()) return;
		TriggerItem(playerTarget);
	}

	/// <summary>
	/// Turns the item active, plays its sound and applies the effect; playerTarget is null when no
	/// player set it off.
	/// </summary>
	protected virtual void TriggerItem(BasicPlayer playerTarget) {
		_currentState = StateActive;
		if (!AudioGeneralLogicV2.IsSoundMuted()) {
			_activeSound.Play();
		}
		ApplyEffect(playerTarget);
	}

	public virtual void RemoveItem() {
		_currentState = StateRemoved;
	}

	public virtual bool IsAlreadyActive() {
		return _activeItemTypes.Contains(_typeID);
	}

	public virtual void BeginEffect() {
		_activeItemTypes.Add(_typeID);
	}

	public virtual void EndEffect() {
		_activeItemTypes.Remove(_typeID);
	}

	public virtual IEnumerator WaitForDuration(float duration) {
		yield return new WaitForSeconds(duration);
	}

	public virtual IEnumerator WaitOneFrame() {
		yield return null;
	}

	/// <summary>
	/// Shows the item's text effect above it and waits until its clip has played.
	/// </summary>
	public virtual IEnumerator ShowTextEffect(string textPath) {
		GameObject text = Object.Instantiate(AssetBundleDataV2.LoadAsset(textPath) as GameObject) as GameObject;
		text.transform.position = _staticObjTransform.position;
		float showTime = 1f;
		if (text.animation != null && text.animation.clip != null) {
			showTime = text.animation.clip.length;
			text.animation.Play();
		}
		yield return new WaitForSeconds(showTime);
		Object.Destroy(text);
	}

	/// <summary>
	/// Any state other than the known ones is treated as corrupt.
	/// </summary>
	public virtual void UpdateState() {
		if (_currentState == StateIdle || _currentState == StateActive || _currentState == StateRemoved || _currentState == BaseItemState_attackable) return;
		throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	protected override void UpdateMovement() {
		UpdateState();
	}

	/// <summary>
	/// The item sound pauses while the level is in its action state and resumes after, as the
	/// goods' sound does; a sound that never started stays silent.
	/// </summary>
	protected override void UpdateAnimation() {
		if (MonoBasicLevel.levelManager.IsInActionState()) {
			if (_activeSound.isPlaying) _activeSound.Pause();
		} else if (!(_activeSound.time == 0) && !_activeSound.isPlaying) {
			if (!AudioGeneralLogicV2.IsSoundMuted()) _activeSound.Play();
		}
	}

	public override bool IsDestroyed() {
		return _currentState == StateRemoved;
	}

	public override void Release() {
		if (_shadow != null) {
			_shadow.MarkForDestruction();
			_shadow = null;
		}
		Object.Destroy(_activeSound.gameObject, _activeSound.clip.length);
		base.Release();
	}
}
