/*
 * Surrounds a player with three orbiting lightning balls that strike nearby targets once per
 * second, and CanLaunch decides by chance whether a stop effect goes through. ApplyEffect drives
 * the pulse countdown and UpdateBalls. OnActivated returns the balls and pauses the looping sound,
 * after which UpdateBalls respawns them and resumes the sound. Release returns the balls, halts
 * the countdown and destroys the sound object.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class LightningShieldBuff : BasePlayerBuff, IAttackInfo, IComboChain, IProjectileLauncher
{
    private SafeFloat _attackValue;
    private SafeFloat _effectRatio;
    private SafeFloat _effectTime;
    private float _cdTimeLeft;
    private float CD = 1f;

	private BaseShurikenParticle[] _particleEffect;
    private int _ballNumbers;

    static int _lightningShieldDamageRange = 300;
    static string _ballLightningPath = "Effect/PureParticle/BallLightning";

    protected AudioSource _audioSource;

    public LightningShieldBuff(BasicPlayer player, float attackValue, float effectStopRatio, float effectTime)
        : base (9999999, player, BuffData.BuffTypeId30)
    {
        _ballNumbers = 3;

        _attackValue = new SafeFloat(attackValue);
        _effectRatio = new SafeFloat(effectStopRatio);
        _effectTime = new SafeFloat(effectTime);

        // Starting at the full CD puts the first pulse one second after the buff begins.
        _cdTimeLeft = CD;

        _particleEffect = new BaseShurikenParticle[_ballNumbers];
    }

    public override void OnAdded()
    {
        if (!AudioGeneralLogicV2.IsSoundMuted())
        {
            _audioSource = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.LightningShieldSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
            _audioSource.loop = true;
            _audioSource.Play();
        }
    }

    #region BuffUpdate
    protected override void ApplyEffect()
    {
        // Pulses and ball updates both sit inside this check, so setting _cdTimeLeft to 0 in
        // Release stops them. During play it is refilled to CD on each pulse, which passes Tag01
        // and Tag04 with this buff as source.
        if (_cdTimeLeft > 0)
        {
            _cdTimeLeft -= Time.deltaTime;
            if (_cdTimeLeft <= 0)
            {
                _cdTimeLeft = CD;
                List<IAttackerUnit> tList = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_player.IsSpecialType()), new int[] { InteractiveManager.Tag01, InteractiveManager.Tag04 });
            }

            UpdateBalls();
        }

        if (!_player.IsAlive())
            ExpireNow();
    }

    public override void Release()
    {
        for (int i = 0; i < _ballNumbers; i++)
            if (_particleEffect[i] != null)
                _particleEffect[i].ReturnToPool();

        _cdTimeLeft = 0;

        if (_audioSource)
            Object.Destroy(_audioSource.gameObject);
    }

    public virtual void UpdateBalls()
    {
        bool mustPlay = false;
        for (int i = 0; i < _ballNumbers; i++)
        {
            BaseShurikenParticle tLightningShielParticle = null;
            if (_particleEffect[i] == null)
            {
                Vector3 ballPos = _player.GetPosition();
                ballPos.y += 70;
                tLightningShielParticle = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.LightningBallParticle, ballPos);
                _particleEffect[i] = tLightningShielParticle;

                // This is set only on a frame where a slot had to be spawned, so the sound is
                // resumed when balls return after OnActivated cleared them.
                if (!mustPlay)
                    mustPlay = true;
            }
                

            tLightningShielParticle = _particleEffect[i];
            if (tLightningShielParticle == null)
                return;

            // The i/3 phase offset puts the three balls 120 degrees apart: at Time.time 0 they are
            // at 0, 120 and 240 degrees on a radius-100 circle in the x-z plane, held 70 above the
            // player.
            float ballSpeed = Time.time * 0.5f + ((float)i) / ((float)_ballNumbers) * 1;

            Vector3 tarPosition = _player.GetPosition() + (Quaternion.Euler(0, ((360 * ballSpeed) % 360), 0) * Vector3.right * 100);
            Vector3 movement = tarPosition - tLightningShielParticle.GetTransform().position;
            tLightningShielParticle.GetTransform().position = tarPosition;

            tLightningShielParticle.GetTransform().position = tLightningShielParticle.GetTransform().position.SetPosY(_player.GetPosition().y + 70);
        }

        if (mustPlay)
        {
            PlayEffectSound();
        }
    }

    public override void OnActivated()
    {
        for (int i = 0; i < _ballNumbers; i++)
            if (_particleEffect[i] != null)
            {
                _particleEffect[i].ReturnToPool();
                _particleEffect[i] = null;
            }

        PauseEffectSound();
    }
    #endregion

    #region BuffProp
    public virtual IComboChain GetNextCombo() => _player as IComboChain;

    /// <summary>
    /// The fixed 300 range is reported as the reach.
    /// </summary>
    public override int GetReach() => _lightningShieldDamageRange;
    public virtual AttackData GetAttackInfo(IAttackerUnit character)
    {
        AttackData tAttackData = new AttackData(GetNextCombo(), _attackValue.value, character.GetPosition().x - _player.GetPosition().x < 0, false, 0, 0, 1, 4, 15, 0, 0, 1);
        return DataLogicV2.ApplyAttackModifiers(tAttackData);
    }
    public virtual int GetHitForce() => _player.GetHitForce();
    public virtual float GetFireRate() => _effectTime.value;
    public virtual float GetProjectileSpeed() => 0;
    /// <summary>
    /// The ratio is the stored effect ratio minus the damage, capped in PvP levels, and the check
    /// passes when a random value in 0..1 is at or below it. A ratio of 0.4 and damage of 0.1 give
    /// about 30 percent. A ratio below 0 never passes, and a ratio of 1 or more always does.
    /// </summary>
    public virtual bool CanLaunch(float damage)
    {
        float tStopEffectRatio = _effectRatio.value - damage;
        float tTemp = Random.value;
        if (MonoBasicLevel.levelManager.IsPvPLevel())
        {
            tStopEffectRatio = Mathf.Min(tStopEffectRatio, PvPGeneralLogic.pvpMaxStateBlockRatio);
        }

        return (tTemp > tStopEffectRatio ? false : true);
    }

    #endregion

    #region Sound

    //update sound
    protected void PlayEffectSound()
    {
        // Resumes playback only when sound is unmuted, the source exists, its position is not zero
        // and it is not already playing. This continues a paused loop instead of starting one
        // fresh.
        if (!AudioGeneralLogicV2.IsSoundMuted())
            if (_audioSource)
                if (_audioSource.time != 0)
                    if (!_audioSource.isPlaying)
                        _audioSource.Play();
    }

    private void PauseEffectSound()
    {
        if (_audioSource)
            if (_audioSource.isPlaying)
                _audioSource.Pause();
    }
    #endregion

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

    public override void OnResume()
    {
        PlayEffectSound();
    }
}
