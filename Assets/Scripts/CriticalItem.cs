using System.Collections;
using UnityEngine;

[System.Serializable]
public class CriticalItem : BaseItem {
    [System.NonSerialized]
    public static float CriticalDuration = 15;
    /// <summary>
    /// Added to ALL_ATTACK_UP while the effect lasts, so every hit deals double damage.
    /// </summary>
    [System.NonSerialized]
    public static float CriticalAttackUp = 1f;
    public CriticalItem (Transform carrierTransform, int x, int y, int radius, bool needEffect):base(carrierTransform, StaticObjectData.ITEM_TYPE_CRITICAL, x, y, radius, needEffect) {
        AnimationState blinkAni = _staticObjTransform.animation.PlayQueued("item_outline");
    }
    public override string GetSoundPath() {
        return "Audio/Sound/Item/Sword";
    }

    /// <summary>
    /// Like the other boosts this does not stack: a second pickup while it runs is consumed with no
    /// effect.
    /// </summary>
    public override void ApplyEffect(BasicPlayer play) {
        if (!IsAlreadyActive()) {
            Coroutine action = MonoBasicLevel.levelManager.basicLevel.StartCoroutine(CriticalRoutine(play));
        }
        RemoveItem();
    }

    public virtual IEnumerator CriticalRoutine(BasicPlayer play) {
        BeginEffect();
        yield return MonoBasicLevel.levelManager.basicLevel.StartCoroutine(ShowTextEffect("StaticObject/TextBao"));
        play.ALL_ATTACK_UP.value = play.ALL_ATTACK_UP.value + CriticalItem.CriticalAttackUp;
        play.ActivateBlessedEffect(0);
        yield return MonoBasicLevel.levelManager.basicLevel.StartCoroutine(WaitForDuration(CriticalItem.CriticalDuration));
        play.DeactivateBlessedEffect();
        play.ALL_ATTACK_UP.value = play.ALL_ATTACK_UP.value - CriticalItem.CriticalAttackUp;
        EndEffect();
    }
}
