/*
 * Pickup that, on first activation, runs a coroutine on the level's basicLevel. The coroutine
 * scales the carrier player's weapon and fist animation speeds by BoostSpeedFactor for
 * BoostDuration seconds, then restores them. The item itself is removed on every activation.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AttackSpeedItem : BaseItem {
    [System.NonSerialized]
    public static float BoostDuration = 15;
    [System.NonSerialized]
    public static float BoostSpeedFactor = 0.333f;
    public AttackSpeedItem (Transform carrierTransform, int x, int y, int radius, bool needEffect):base(carrierTransform, StaticObjectData.ITEM_TYPE_ATTACK_SPEED, x, y, radius, needEffect) {
        AnimationState blinkAni = _staticObjTransform.animation.PlayQueued("item_outline");
    }
    public override string GetSoundPath() {
        return "Audio/Sound/Item/Dong";
    }

    public override void ApplyEffect(BasicPlayer play) {
        // Only the first activation starts a routine, but RemoveItem runs on every call.
        if (!IsAlreadyActive()) {
            Coroutine action = MonoBasicLevel.levelManager.basicLevel.StartCoroutine(BoostRoutine(play));
        }
        RemoveItem();
    }

    /// <summary>
    /// Each speed is saved before it is scaled and later restored from that copy, so any speed
    /// change made by other code during the wait is overwritten at the end.
    /// </summary>
    public virtual IEnumerator BoostRoutine(BasicPlayer play) {
        BeginEffect();
        yield return MonoBasicLevel.levelManager.basicLevel.StartCoroutine(ShowTextEffect("StaticObject/TextHun"));

        BasePlayerState[] playerStates = play.GetWeaponStates();
        BasePlayerState extraState = play.GetFistState();
        // One extra slot holds the fist state. After the loop, index equals playerStates.Length,
        // so with 3 weapon states the fist speed lands in slot 3.
        float[] savedSpeeds = new float[playerStates.Length + 1];
        int index = 0;
        float speed = 0;
        for (index = 0; index < playerStates.Length; index++) {
            speed = savedSpeeds[index] = playerStates[index].getAnimationSpeed();
            // With a factor of 0.333, a speed of 1.5 becomes about 0.5.
            playerStates[index].setAnimationSpeed(speed * AttackSpeedItem.BoostSpeedFactor);
        }
        speed = savedSpeeds[index] = extraState.getAnimationSpeed();
        extraState.setAnimationSpeed(speed * AttackSpeedItem.BoostSpeedFactor);
        play.ActivateBlessedEffect(3);
        yield return MonoBasicLevel.levelManager.basicLevel.StartCoroutine(WaitForDuration(AttackSpeedItem.BoostDuration));

        play.DeactivateBlessedEffect();
        for (index = 0; index < playerStates.Length; index++) {
            playerStates[index].setAnimationSpeed(savedSpeeds[index]);
        }
        extraState.setAnimationSpeed(savedSpeeds[index]);
        EndEffect();
    }
}
