/*
 * Runs a frost armour effect on a player. While it is active it raises the player's frost damage
 * reduction to at least its own ratio and hits nearby targets once per second with the attack
 * built by GetAttackInfo. It also keeps two spawned effect objects and a tinted skin on the
 * player. The constructor spawns the objects, OnAdded plays the sound and switches equipment on,
 * and ApplyEffect runs the pulse and upkeep. OnActivated and Release both clear the reduction,
 * drop a freeze-ground particle and restore the skin tint.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class FrostyArmorBuff : BasePlayerBuff, IAttackInfo, IComboChain
{
    private SafeFloat _reduceDmgRatio;
    private SafeFloat _frostyFieldRange;
    private SafeFloat _frostyFieldDamage;
    /// <summary>
    /// Seconds until the next field pulse. It starts at 0.1, so the first pulse comes shortly after
    /// the buff begins, and it refills to CD (1 second) after each pulse.
    /// </summary>
    private float _cdTimeLeft;
    private float CD = 1f;

    private GameObject _frostyEffect;
    private GameObject _playerFreeze;

    protected AudioSource _audioSource;

    public FrostyArmorBuff(BasicPlayer player, float reduceDmgRatio, float time, float frostyFieldRange, float frostyFieldDamage)
        : base (time, player, BuffData.BuffTypeId26)
    {
        _reduceDmgRatio = new SafeFloat(0);
        _frostyFieldRange = new SafeFloat(0);
        _frostyFieldDamage = new SafeFloat(0);

        _reduceDmgRatio.value = reduceDmgRatio;
        _frostyFieldRange.value = frostyFieldRange;
        _frostyFieldDamage.value = frostyFieldDamage;
        _cdTimeLeft = 0.1f;

        _frostyEffect = Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/FrozenParticle") as GameObject) as GameObject;
        _frostyEffect.transform.position = _player.GetPosition();
        // Both effect objects sit 10 units lower on z than the player, and ApplyEffect reapplies
        // the same offset every frame.
        _frostyEffect.transform.position = _frostyEffect.transform.position.SetPosZ(_frostyEffect.transform.position.z - 10);
        _frostyEffect.transform.renderer.materials[0].renderQueue = ParticleData.basicParticleRenderQueue;

        _playerFreeze = Object.Instantiate(AssetBundleDataV2.LoadAsset("DynamicObject/PlayerFreeze") as GameObject) as GameObject;
        _playerFreeze.transform.position = _player.GetPosition();
        _playerFreeze.transform.position = _playerFreeze.transform.position.SetPosZ(_playerFreeze.transform.position.z - 10);
    }

    /// <summary>
    /// The field range is reported as the reach, truncated to int (e.g. 250.7 gives 250).
    /// </summary>
    public override int GetReach() => (int)_frostyFieldRange.value;
    public virtual AttackData GetAttackInfo(IAttackerUnit character)
    {
        // The direction flag is true when the target lies left of the player: a target at x 100
        // and the player at x 250 give -150, so true. Damage is the field damage, and the result
        // passes through the shared attack modifiers.
        AttackData tAttackData = new AttackData(GetNextCombo(), _frostyFieldDamage.value, character.GetPosition().x - _player.GetPosition().x < 0, false, 0, 0, 1, 2, 15, 0, 0, 1);
        return DataLogicV2.ApplyAttackModifiers(tAttackData);
    }
    public virtual int GetHitForce() => _player.GetHitForce();
    public virtual IComboChain GetNextCombo() => _player as IComboChain;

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

        // Equipment gets the on signal here and the off signal only in Release.
        if (_player.GetEquipmentLogic() != null)
            _player.GetEquipmentLogic().ApplyFrostyArmorBuff(true);
    }

    protected override void ApplyEffect()
    {
        // The countdown never stalls at zero because each pulse refills it to CD. Each pulse
        // interacts with every target matching the player's target types and Tag01, using this
        // buff as the attack source.
        if (_cdTimeLeft > 0)
        {
            _cdTimeLeft -= Time.deltaTime;
            if (_cdTimeLeft <= 0)
            {
                _cdTimeLeft = CD;
                List<IAttackerUnit> tList = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_player.IsSpecialType()), new int[] { InteractiveManager.Tag01 });
            }
        }

        if (_player.IsDead2())
        {
            ExpireNow();
        }
        else
        {
            //Perform affect
            if (_frostyEffect)
            {
                _frostyEffect.transform.position = _player.GetPosition();
                _frostyEffect.transform.position = _frostyEffect.transform.position.SetPosZ(_frostyEffect.transform.position.z - 10);
            }
            if (_playerFreeze)
            {
                _playerFreeze.transform.position = _player.GetPosition();
                _playerFreeze.transform.position = _playerFreeze.transform.position.SetPosZ(_playerFreeze.transform.position.z - 10);
            }

            ((_player.OnGet_PlayerSkin().transform.Find("Player_Skin")).GetComponentInChildren(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).material.SetColor("_Emission", new Color(39.0f / 255.0f, 75.0f / 255.0f, 94.0f / 255.0f));

            // Keeps the larger of this ratio and the value already set, so 0.3 here against 0.5
            // already set leaves 0.5. It is rewritten every frame, and OnActivated and Release set
            // it back to 0.
            _player.FROSTY_REDUCE_DMG_BUFF_TYPE.value = Mathf.Max(_reduceDmgRatio.value, _player.FROSTY_REDUCE_DMG_BUFF_TYPE.value);
        }
    }

    public override void OnActivated()
    {
        // Clears the reduction, leaves a freeze-ground particle at the player's position and sets
        // the skin emission to a neutral grey before tearing down the effect objects.
        _player.FROSTY_REDUCE_DMG_BUFF_TYPE.value = 0;
        MonoBasicLevel.levelManager.GetParticleManager().AddFreezeGround(_player.GetPosition());
        _player.ResetFlashers();

        ((_player.OnGet_PlayerSkin().transform.Find("Player_Skin")).GetComponentInChildren(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).material.SetColor("_Emission", new Color(100.0f / 255.0f, 100.0f / 255.0f, 100.0f / 255.0f));

        if (_frostyEffect != null)
        {
            // Both objects are destroyed and nulled here, so the null checks in Release skip them
            // if Release runs afterwards.
            Object.Destroy(_frostyEffect);
            _frostyEffect = null;
        }

        if (_playerFreeze != null)
        {
            Object.Destroy(_playerFreeze);
            _playerFreeze = null;
        }

        ExpireNow();
    }

    public override void Release()
    {
        _player.FROSTY_REDUCE_DMG_BUFF_TYPE.value = 0;
        MonoBasicLevel.levelManager.GetParticleManager().AddFreezeGround(_player.GetPosition());
        _player.ResetFlashers();

        ((_player.OnGet_PlayerSkin().transform.Find("Player_Skin")).GetComponentInChildren(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).material.SetColor("_Emission", new Color(100.0f / 255.0f, 100.0f / 255.0f, 100.0f / 255.0f));

        if (_frostyEffect != null)
        {
            // The frost effect is only told to stop emitting and is not destroyed, while the
            // freeze object is destroyed.
            _frostyEffect.particleEmitter.emit = false;
        }

        if (_playerFreeze != null)
        {
            Object.Destroy(_playerFreeze);
        }

        //Logic Part
        if (_player.GetEquipmentLogic() != null)
            _player.GetEquipmentLogic().ApplyFrostyArmorBuff(false);
    }

    public override void OnPause()
    {
        // Only the audio is paused, and this class defines no OnResume to restart it.
        if (_audioSource)
        {
            if (_audioSource.isPlaying)
            {
                _audioSource.Pause();
            }
        }
    }
}
