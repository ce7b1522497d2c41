/*
 * Runs a single boss lightning strike. The animation is stretched to last the whole lifetime, and
 * after an active delay the strike happens once: it queries tagged units, shakes the camera and
 * plays a sound. After a separate delay it flashes both the bolt's skin and the ground ash mesh.
 * It marks itself for destruction when its lifetime runs out, and Release leaves the sound object
 * alive until its clip can finish.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BossElectThunder : BaseDynamicObject, Combat.IAttackInfo, Combat.IProjectileLauncher
{
    [System.NonSerialized]
    private static int Type = DynamicObjectData.ObjectIdEntry14;
    bool _isToBeDestroyed = false;
    protected float _activeTimeLeft;
    protected float _existTimeLeft;
    protected float _fadeOutTimeLeft;
    /// <summary>
    /// Camera shake length and range applied on the strike.
    /// </summary>
    protected float CAMERA_SHAKE_TIME = 0.2f;
    protected float CAMERA_SHAKE_RANGE = 3f;

    /// <summary>
    /// Full lifetime, kept apart from the countdown so the animation speed can be recomputed when
    /// the pause ends.
    /// </summary>
    protected float _existTime;
    float _attackValue;
    float _retreatDistance;
    float _attackRadius;

    protected AudioSource _thunderSound;
    protected Flasher _fadeFlasher;
    protected Flasher _groundFadeFlasher;

    /// <summary>
    /// Besides the timers, the constructor gives the materials of the three ground meshes the same
    /// shader, looked up by name, and sets up two flashers: one for the bolt skin and one for the
    /// AshGround mesh.
    /// </summary>
    public BossElectThunder(GameObject perfab, int owner, int spriteType, int entityID, float att, float retreatDis, float radius) : base(perfab, Type, owner, spriteType, entityID)
    {
        _isToBeDestroyed = false;
        _attackValue = att;
        _retreatDistance = retreatDis;
        _attackRadius = radius;
        _activeTimeLeft = NPC_80_Data.THUNDER_ACTIVE_TIME;
        _existTimeLeft = NPC_80_Data.THUNDER_EXIST_TIME;
        // Counted from creation, like the active delay, not from the moment of the strike.
        _fadeOutTimeLeft = NPC_80_Data.THUNDER_FADE_OUT_TIME_WHEN_DAMAGE_END;
        _existTime = NPC_80_Data.THUNDER_EXIST_TIME;
        _thunderSound = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ElectThunderSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
        // Plays once per strike, not as a loop.
        _thunderSound.loop = false;
        (_dynamicObjTransform.Find("LightSplashGround").transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
        (_dynamicObjTransform.Find("LightGround").transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
        (_dynamicObjTransform.Find("AshGround").transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

        // Stretches the clip over the lifetime; a 2 s clip with a 4 s lifetime plays at speed 0.5
        // and ends as the object expires.
        _dynamicObjAnimation["BossThunderAni"].speed = _dynamicObjAnimation["BossThunderAni"].length / _existTime;

        var result = _dynamicObjAnimation.Play("BossThunderAni");

        _fadeFlasher = new Flasher(_dynamicObjTransform.Find("BossThunderSkin").GetComponent(typeof(SkinnedMeshRenderer)) as Renderer,
                                  NPC_80_Data.THUNDER_ATK_TOTAL_FLASH_TIMES,
                                  NPC_80_Data.THUNDER_ATK_FADE_TIME,
                                  NPC_80_Data.THUNDER_ATK_INITIAL_ALPHA,
                                  NPC_80_Data.THUNDER_ATK_ENDED_ALPHA,
                                  Flasher.ColorFlag);

        _groundFadeFlasher = new Flasher((_dynamicObjTransform.Find("AshGround").GetComponent(typeof(MeshRenderer))) as Renderer,
                                   NPC_80_Data.THUNDER_GROUND_TOTAL_FLASH_TIMES,
                                   NPC_80_Data.THUNDER_GROUND_FADE_TIME,
                                   NPC_80_Data.THUNDER_GROUND_INITIAL_ALPHA,
                                   NPC_80_Data.THUNDER_GROUND_ENDED_ALPHA,
                                   Flasher.ColorFlag);
    }

    protected override void UpdateView() { }

    protected override void UpdateState()
    {
        // Only the animation freezes in action state; the countdowns below keep running.
        if (MonoBasicLevel.levelManager.IsInActionState() == true)
            _dynamicObjAnimation["BossThunderAni"].speed = 0;
        else
            _dynamicObjAnimation["BossThunderAni"].speed = _dynamicObjAnimation["BossThunderAni"].length / _existTime;

        // When the counter reaches zero the object is marked for destruction, and the strike and
        // flash timers stop.
        if (_existTimeLeft >= 0)
            _existTimeLeft -= Time.deltaTime;

        if (_existTimeLeft <= 0)
            _isToBeDestroyed = true;
        else
        {
			// The strike fires once, on the frame this delay crosses below zero, and only if the
			// lifetime has not ended first.
			if (_activeTimeLeft >= 0)
			{
				_activeTimeLeft -= Time.deltaTime;
				if (_activeTimeLeft < 0)
				{
					Strike();
				}
			}
            if (_fadeOutTimeLeft >= 0)
            {
                _fadeOutTimeLeft -= Time.deltaTime;
                if (_fadeOutTimeLeft < 0)
                {
                    // Only the bolt flasher is checked, but the ground flasher starts at the same
                    // time.
                    if (_fadeFlasher.IsFlashing() == false)
                    {
                        _fadeFlasher.Start(NPC_80_Data.THUNDER_ATK_FADE_FLASH_COUNT);
                        _groundFadeFlasher.Start(NPC_80_Data.THUNDER_GROUND_FADE_FLASH_COUNT);
                    }
                }
            }

            _fadeFlasher.Update();
            _groundFadeFlasher.Update();
        }
    }
    /// <summary>
    /// Runs InteractAllByTags with this object as the attack source against units carrying either
    /// tag; subclasses can override the query.
    /// </summary>
    protected virtual void FindTargets()
    {
        List<Combat.IAttackerUnit> sprites = InteractiveManager.InteractAllByTags(this, EntityData.LIFE_MAX_VALUE, new int[] { InteractiveManager.Tag01, InteractiveManager.Tag04 });
    }
    /// <summary>
    /// The sound does not restart if it is still playing, and it stays silent when audio is muted.
    /// </summary>
    protected virtual void Strike()
    {
        FindTargets();
        MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
        if (AudioGeneralLogicV2.IsSoundMuted() == false)
            if (_thunderSound.isPlaying == false)
                _thunderSound.Play();
    }

    public virtual void MarkToDestroy() { _isToBeDestroyed = true; }
    public override bool IsMarkedForDestroy() { return _isToBeDestroyed; }
    public override void Tick() { base.Tick(); }
    public override void Kill() { MarkToDestroy(); }
    public override void Release()
    {
        // Destroy sound after sound is finished.
        Object.Destroy(_thunderSound.gameObject, _thunderSound.clip.length);

        base.Release();
    }
    public override int GetReach() { return (int)_attackRadius; }
    public override float GetHeightValue() { return 1; }
    /// <summary>
    /// Same knockback setup as the swirl: direction from the bolt to the target in the x–z plane.
    /// </summary>
    public virtual AttackData GetAttackInfo(Combat.IAttackerUnit target)
    {
        Vector3 pos = target.GetPosition();
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(),              //ownerCharacter
                                                                    _attackValue,                      //attackValue
                                                                    target.GetPosition().x - _dynamicObjTransform.position.x < 0,  //forceLeft
                                                                    true,                              //useForceInteraction
                                                                    _retreatDistance,                  //forceLength
                                                                    Mathf.Atan2(pos.z - _dynamicObjTransform.position.z, pos.x - _dynamicObjTransform.position.x),            //forceAngle
                                                                    1,                                 //forceMoveNumber
                                                                    4,                                 //forceInteractionDelayFrame
                                                                    3,                                 //forceDeclineCount
                                                                    2,                                 //forceDeclineTestFrame
                                                                    0,             //forceDeclineRelativeSpeed
                                                                    1));                               //forceDeclineRelativeTakingEffect
    }
    public virtual float GetFireRate() { return NPC_80_Data.THUNDER_ATK_SPRINT_DEFENCE; }
    public virtual float GetProjectileSpeed() { return 0; }
    /// <summary>
    /// Allows launching whatever the target's health.
    /// </summary>
    public virtual bool CanLaunch(float targetHp) { return true; }
    public override Combat.IComboChain GetNextCombo() { return MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(_ownerID); }
}
