/*
 * Holds a player under a halt particle for a set time. The constructor builds the effect on the
 * player's transform and OnAdded starts it with a freeze sound. ApplyEffect updates it until the
 * player dies, and Release deactivates and destroys it.
 */
using UnityEngine;

[System.Serializable]
public class ImprisonBuff : BasePlayerBuff
{
    protected AudioSource _audioSource;

    protected NPC370HaltParticle _halt;

    public ImprisonBuff(BasicPlayer player, float time) : base (time, player, BuffData.BuffTypeId32)
    {
        _halt = new NPC370HaltParticle(player.GetTransform(), time);
    }

    public override void OnAdded()
    {
        _player.UpdateCurrentWeapon();
        _player.ResetFlashers();
        if (!AudioGeneralLogicV2.IsSoundMuted())
        {
            _audioSource = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.FreezeExplodeSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
            _audioSource.loop = false;
            _audioSource.Play();
        }

        _halt.Activate();
    }

    protected override void ApplyEffect()
    {
        if (_player.IsDead2())
            ExpireNow();
        else
            _halt.UpdateEffect();
    }

    public override void OnActivated()
    {
        _player.ResetFlashers();

        ExpireNow();
    }

    public override void Release()
    {
        _player.ResetFlashers();
        // Deactivate runs before DestroyEffect, and _halt is then nulled, so nothing that uses
        // _halt may run after Release.
        _halt.Deactivate();
        _halt.DestroyEffect();
        _halt = null;
    }

    public override void OnPause()
    {
        if (_audioSource)
        {
            if (_audioSource.isPlaying)
            {
                _audioSource.Pause();
            }
        }
    }
}
