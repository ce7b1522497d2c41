/*
 * Shows a black-fire counter over an NPC and detonates it when the counter crosses multiples of a
 * base number. The constructor loads the ring-and-digit effect, resolves the attacking player,
 * builds two flashers that share one timing and creates a one-shot sound. Each frame ApplyEffect
 * compares the counter with the number of detonations so far and fires at most one detonation. It
 * then repositions the effect and starts both flashers near the end of the buff. Release destroys
 * the effect and the sound object.
 */
using System;
using UnityEngine;
using Combat;
[Serializable]
public class NPCBlackFireBuff : BaseNPCBuff
{
    [NonSerialized]
    protected static float BuffDuration = 4f;
    /// <summary>
    /// Set only in the constructor; it is both the number drawn on the digit mesh and the dividend
    /// that decides how many detonations are due.
    /// </summary>
    protected int _currentBuffNum;
    ///火球被引爆一次需要的能量数字
    protected int _explodeBuffBaseNum;
    ///每次火球被引爆的固定伤害
    protected float _explodeAttackValue;
    ///当前已经被引爆的次数
    protected int _currentExplodedTimes;
    /// <summary>
    /// Player credited as the attacker on every detonation; it is looked up once by ID at
    /// construction.
    /// </summary>
    protected BasicPlayer _owner;
    protected Transform _blackFireBuffTransform;
    protected TextMesh _blackFireBuffTextMesh;
    /// <summary>
    /// Computed once in the constructor, so a later change in the NPC's deflecting state does not
    /// move the effect.
    /// </summary>
    protected Vector3 _blackFireBuffOffset;
    protected Flasher _blackFireBuffFlasher1;   //黑色火圈的Flasher
    protected Flasher _blackFireBuffFlasher2;   //白色数字的Flasher
    /// <summary>
    /// Both flashers fade towards this nearly transparent white.
    /// </summary>
    protected Color FADE_FLASH_COLOR = new Color(1f, 1f, 1f, 0.05f);
    protected float FADE_FLASH_UP_TIME = 0.2f;
    protected float FADE_FLASH_HOLD_TIME = 0.1f;
    protected float FADE_FLASH_DOWN_TIME = 0.2f;
    protected int FADE_FLASH_TIMES = 4;
    /// <summary>
    /// Remaining-time threshold below which ApplyEffect starts the flashers.
    /// </summary>
    protected float _blackFireBuffFlashTotalTime;
    protected AudioSource _audioSource;

    public NPCBlackFireBuff(BaseNPC npc, int currentBuffNum, int explodeBuffBaseNum, float explodeAttackValue, int currentExplodedTimes, int buffAttackerID)
        : base(BuffDuration, npc, BuffData.NpcBlackFireBuffTypeId)
    {
        _currentBuffNum = currentBuffNum;
        _explodeBuffBaseNum = explodeBuffBaseNum;
        _explodeAttackValue = explodeAttackValue;
        _currentExplodedTimes = currentExplodedTimes;

        // The cast assumes the ID resolves to a BasicPlayer; the result becomes the attacker for
        // detonation damage.
        _owner = (BasicPlayer)MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerById(buffAttackerID);

        _blackFireBuffTransform = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/BlackFireBuffEffect")))
                                    .transform;
        // Puts the digit text in the particle render queue and gives it the colour-effect text
        // shader so the flasher can tint it.
        _blackFireBuffTransform.Find("DigitText").renderer.materials[0].renderQueue = ParticleData.ParticleRenderQueue;
        _blackFireBuffTransform.Find("DigitText").renderer.materials[0].shader = Shader.Find("lanraRa/Textured Text Shader With Color Effect");
        _blackFireBuffTextMesh = (TextMesh)_blackFireBuffTransform.Find("DigitText").GetComponent(typeof(TextMesh));
        // Uses the body offset for the NPC's class and adds 60 on y if the NPC was deflecting when
        // the buff was created.
        _blackFireBuffOffset = NPCData.GetBodyOffset(_npc.GetClass()) +
                                    new Vector3(0, _npc.IsDeflecting() ? 60 : 0, 0);

        _blackFireBuffFlasher1 = new Flasher(
            _blackFireBuffTransform.Find("BlackFire").GetComponent(typeof(MeshRenderer)) as Renderer,
            FADE_FLASH_COLOR,
            FADE_FLASH_UP_TIME,
            FADE_FLASH_HOLD_TIME,
            FADE_FLASH_DOWN_TIME,
            Flasher.ColorFlag);
        _blackFireBuffFlasher2 = new Flasher(
            _blackFireBuffTransform.Find("DigitText").GetComponent(typeof(MeshRenderer)) as Renderer,
            FADE_FLASH_COLOR,
            FADE_FLASH_UP_TIME,
            FADE_FLASH_HOLD_TIME,
            FADE_FLASH_DOWN_TIME,
            Flasher.ColorFlag);
        // With the defaults this is (0.2 + 0.1 + 0.2) * 4 - 0.2 = 1.8, so flashing begins once
        // less than 1.8 of the 4 seconds remains.
        _blackFireBuffFlashTotalTime = (FADE_FLASH_UP_TIME + FADE_FLASH_HOLD_TIME + FADE_FLASH_DOWN_TIME) * FADE_FLASH_TIMES - FADE_FLASH_DOWN_TIME;

        // Sound object for detonations; loop is turned off so each Play sounds once.
        _audioSource = ((GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.SplashSound) as GameObject))).GetComponent(typeof(AudioSource)) as AudioSource;
        _audioSource.loop = false;
        // Places or hides the effect straight away instead of waiting for the first ApplyEffect.
        RefreshBuffPositionAndText();
    }

    public override void OnAdded()
    {
    }

    private void RefreshBuffPositionAndText()
    {
        // A zero or negative counter hides the whole effect by collapsing its scale instead of
        // deactivating it.
        if (_currentBuffNum <= 0)
        {
            _blackFireBuffTransform.localScale = Vector3.zero;
        }
        else
        {
            // The x offset is negated for player-side NPCs so the effect sits on the same side of
            // the body whichever way the NPC faces.
            _blackFireBuffTransform.position = _npc.GetPosition() +
                new Vector3(_blackFireBuffOffset.x * (_npc.IsPlayer() ? -1 : 1),
                                                                     _blackFireBuffOffset.y,
                                                                     _blackFireBuffOffset.z);
            _blackFireBuffTransform.localScale = Vector3.one;
            _blackFireBuffTextMesh.text = "" + _currentBuffNum;
        }
    }

    protected override void ApplyEffect()
    {
        // Integer division gives the detonations due so far. For example, a counter of 7 with a
        // base of 3 gives 2.
        int tmp = _currentBuffNum / _explodeBuffBaseNum;

        // A detonation fires only when more are due than have already fired, and never beyond the
        // third. If the count jumps from 0 to 2, a single detonation fires and the recorded count
        // becomes 2.
        if (tmp > _currentExplodedTimes && tmp <= 3)
        {
            _currentExplodedTimes = tmp;

            // Targets whichever NPC the manager reports as closest for this NPC's hit force, and
            // falls back to the buffed NPC itself when none is found.
            BaseNPC closestNpc = MonoBasicLevel.levelManager.GetNpcManager().FindClosestNpc(_npc.GetHitForce());
            if (closestNpc == null)
                closestNpc = _npc;
            if (closestNpc != null && closestNpc.IsAlive())
            {
                // The detonation is passed through the attack modifiers and then applied through
                // IsValid, with the owner as the attacker. The third argument is true whenever the
                // target is not a player.
                bool hitResult = closestNpc.IsValid(_owner,
                    DataLogicV2.ApplyAttackModifiers(new AttackData(                                      //预Hit
                                                                _owner,   //火焰伤害
                                                                _explodeAttackValue,
                                                                !closestNpc.IsPlayer() ? true : false,
                                                                false,
                                                                0,
                                                                0,
                                                                1,
                                                                5,
                                                                15,
                                                                2,
                                                                0,
                                                                1
                                                        )
                    )
                );

                // The explosion appears 100 units above the target and 5 units nearer the camera.
                BaseShurikenParticle fireExplode =  //在角色中心
                    MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle(
                        ShurikenParticleData.BlackFireExplosion,
                        closestNpc.GetPosition() + new Vector3(0, 100, -5),
                        1
                    );

                // The sound is not restarted while it is still playing, and it is skipped entirely
                // when sound is muted.
                if (!_audioSource.isPlaying && !AudioGeneralLogicV2.IsSoundMuted())
                {
                    _audioSource.Play();
                }
            }
        }

        // Runs every frame so the effect follows the NPC whether or not a detonation happened.
        RefreshBuffPositionAndText();

        // Flashing runs only in the last stretch of the buff, and each flasher is advanced once
        // per frame from here.
        if (GetTimeLeft() < _blackFireBuffFlashTotalTime)
        {
            if (_blackFireBuffFlasher1 != null)
            {
                // IsFlashing keeps Start from restarting a run that is already in progress. After
                // four flashes end, Start is called again if time still remains.
                if (!_blackFireBuffFlasher1.IsFlashing())
                    _blackFireBuffFlasher1.Start(FADE_FLASH_TIMES);

                _blackFireBuffFlasher1.Update();
            }

            if (_blackFireBuffFlasher2 != null)
            {
                if (!_blackFireBuffFlasher2.IsFlashing())
                    _blackFireBuffFlasher2.Start(FADE_FLASH_TIMES);

                _blackFireBuffFlasher2.Update();
            }
        }
    }

    public override void Release()
    {
        // Destroying the effect also removes the digit mesh and both flashed renderers. The
        // flashers are cleared so nothing refers to them afterwards.
        UnityEngine.Object.Destroy(_blackFireBuffTransform.gameObject);
        _blackFireBuffFlasher1 = null;
        _blackFireBuffFlasher2 = null;
        if (_audioSource)
        {
            UnityEngine.Object.Destroy(_audioSource.gameObject);
        }
    }

    /// <summary>
    /// These accessors expose the counter and the detonation count, the same two values the
    /// constructor accepts.
    /// </summary>
    public virtual int BuffNum() { return _currentBuffNum; }

    public virtual int ExplodedTimes() { return _currentExplodedTimes; }

}
