/*
 * Ground pickup with a small state machine: it starts in the born state for 0.5 seconds, moves to
 * idle, and ends in the disappear state when its lifetime runs out or when it is collected, at
 * which point IsDestroyed reports true. UpdateMovement drives the timers and a fade-out flash near
 * the end of life. Tick pauses or resumes the pickup sound depending on the level's action state.
 * Release frees the shadow, sound object and particle effect that InitializeVisuals created.
 */
using UnityEngine;

[System.Serializable]
public class BaseGood : BaseStaticObject {
    [System.NonSerialized]
    private static int STATE_IDLE;
    private float _bornTimeLeft = 0.5f;// second
    private AudioSource _activeSound;
    private ShadowParticle _shadow;
    // Eff
    private GameObject _particleEffect;
    protected string PARTICLE_EFFECT_RESOURCES_PATH = "Effect/PureParticle/MedicItemParticle";
    // fade
    private float _lifeTimeLeft;
    protected Flasher _fadeOutFlasher;
    public BaseGood(Transform objTransform, int ID, int x, int y, int z, string particleResPath):base (objTransform, ID, x, y, z) {
        // The path must be set before InitializeVisuals runs, because that method instantiates the
        // particle from this path.
        PARTICLE_EFFECT_RESOURCES_PATH = particleResPath;
        InitializeVisuals();
    }

    [System.NonSerialized]
    private static string STATIC_OBJ_BORN = "StaticObjectBorn";
    [System.NonSerialized]
    private static int STATE_DISAPPEAR = 1;
    [System.NonSerialized]
    private static int STATE_BORN = 2;
    protected virtual void InitializeVisuals () {
        _currentState = STATE_BORN;
        bool ok = _staticObjAnimation.Play(STATIC_OBJ_BORN);
        // The sound prefab is chosen through the type's sound ID and instantiated once per item.
        // Looping is turned off, so it plays one time per Play call.
        _activeSound = (AudioSource)((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ItemSounds[StaticObjectData.GetSoundID(_typeID)]) as GameObject)).GetComponent(typeof(AudioSource));
        _activeSound.loop = false;
        _shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_staticObjTransform);
        _particleEffect = Object.Instantiate(AssetBundleDataV2.LoadAsset(PARTICLE_EFFECT_RESOURCES_PATH) as GameObject) as GameObject;
        _particleEffect.transform.position = _staticObjTransform.position;
        Vector3 loc = _particleEffect.transform.position;
        // Pushes the particle 5 units further along z than the item.
        loc.z = _particleEffect.transform.position.z + 5;
        _particleEffect.transform.position = loc;
        _particleEffect.transform.FindChild("GoodItemParticle").renderer.materials[0].renderQueue = ParticleData.GOOD_ITEM_EFF_QUEUE;
        // Default lifetime. The infinite, boss and equipment branches below replace it with
        // 999999999 seconds, so those pickups never reach the fade or disappear thresholds during
        // play.
        _lifeTimeLeft = StaticObjectData.GOOD_ITEM_LIFE_TIME;
        int typeID = _typeID;
        // Each known type gets a fade flasher on its own skin renderer. Any other type ID throws,
        // so a new pickup type must be added here.
        if (typeID == StaticObjectData.ITEM_TYPE_BULLET_SINGLE) {
            _fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Ammo_01_Ani/Ammo_01_Skin1").renderer, StaticObjectData.ITEM_FADEFLASH_COLOR1, StaticObjectData.ITEM_FADEFLASH_COLOR2, StaticObjectData.ITEM_FADEFLASH_FREQ1, StaticObjectData.ITEM_FADEFLASH_FREQ2, Flasher.ColorFlag);
        } else if (typeID == StaticObjectData.ITEM_TYPE_GOLD_COIN_NEW) {
            _fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Money_01_Ani/Money_01_Skin2").renderer, StaticObjectData.ITEM_FADEFLASH_COLOR1, StaticObjectData.ITEM_FADEFLASH_COLOR2, StaticObjectData.ITEM_FADEFLASH_FREQ1, StaticObjectData.ITEM_FADEFLASH_FREQ2, Flasher.ColorFlag);
        } else if (typeID == StaticObjectData.ITEM_TYPE_GOLD_COIN) {
            _fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Money_02_Ani/Money_02_Skin2").renderer, StaticObjectData.ITEM_FADEFLASH_COLOR1, StaticObjectData.ITEM_FADEFLASH_COLOR2, StaticObjectData.ITEM_FADEFLASH_FREQ1, StaticObjectData.ITEM_FADEFLASH_FREQ2, Flasher.ColorFlag);
        } else if (typeID == StaticObjectData.ITEM_TYPE_MEDIC) {
            _fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Medic_01_Ani/Medic_01_Skin").renderer, StaticObjectData.ITEM_FADEFLASH_COLOR1, StaticObjectData.ITEM_FADEFLASH_COLOR2, StaticObjectData.ITEM_FADEFLASH_FREQ1, StaticObjectData.ITEM_FADEFLASH_FREQ2, Flasher.ColorFlag);
        } else if (typeID == StaticObjectData.ITEM_TYPE_INFINITE) {
            _fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Infinite_01_Ani/Infinite_01_Skin").renderer, StaticObjectData.ITEM_FADEFLASH_COLOR1, StaticObjectData.ITEM_FADEFLASH_COLOR2, StaticObjectData.ITEM_FADEFLASH_FREQ1, StaticObjectData.ITEM_FADEFLASH_FREQ2, Flasher.ColorFlag);
            _lifeTimeLeft = (float)999999999;
        } else if (typeID == StaticObjectData.ITEM_TYPE_BOSS_ITEM_01) {
            _fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Special_01_Ani/Special_01_Skin").renderer, StaticObjectData.ITEM_FADEFLASH_COLOR1, StaticObjectData.ITEM_FADEFLASH_COLOR2, StaticObjectData.ITEM_FADEFLASH_FREQ1, StaticObjectData.ITEM_FADEFLASH_FREQ2, Flasher.ColorFlag);
            _lifeTimeLeft = (float)999999999;
        } else if (typeID == StaticObjectData.ITEM_TYPE_EQUIPMENT_01) {
            _fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Special_01_Ani/Special_01_Skin").renderer, StaticObjectData.ITEM_FADEFLASH_COLOR1, StaticObjectData.ITEM_FADEFLASH_COLOR2, StaticObjectData.ITEM_FADEFLASH_FREQ1, StaticObjectData.ITEM_FADEFLASH_FREQ2, Flasher.ColorFlag);
            _lifeTimeLeft = (float)999999999;
        } else if (typeID == StaticObjectData.ITEM_TYPE_EQUIPMENT_02) {
            _fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Special_01_Ani/Special_01_Skin").renderer, StaticObjectData.ITEM_FADEFLASH_COLOR1, StaticObjectData.ITEM_FADEFLASH_COLOR2, StaticObjectData.ITEM_FADEFLASH_FREQ1, StaticObjectData.ITEM_FADEFLASH_FREQ2, Flasher.ColorFlag);
            _lifeTimeLeft = (float)999999999;
        } else if (typeID == StaticObjectData.ITEM_TYPE_EQUIPMENT_03) {
            _fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Special_01_Ani/Special_01_Skin").renderer, StaticObjectData.ITEM_FADEFLASH_COLOR1, StaticObjectData.ITEM_FADEFLASH_COLOR2, StaticObjectData.ITEM_FADEFLASH_FREQ1, StaticObjectData.ITEM_FADEFLASH_FREQ2, Flasher.ColorFlag);
            _lifeTimeLeft = (float)999999999;
        } else {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
    protected override void UpdateAnimation() {
        // Only the three known states are accepted; any other value throws.
        if (_currentState == STATE_IDLE) return;
        if (_currentState == STATE_BORN) return;
        if (_currentState == STATE_DISAPPEAR) return;
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    protected override void UpdateMovement() {
        // Lifetime counts down from construction, including during the born phase.
        _lifeTimeLeft -= Time.deltaTime;
        if (_currentState == STATE_BORN) {
            _bornTimeLeft -= Time.deltaTime;
            if (_bornTimeLeft <= 0) _currentState = STATE_IDLE;
        }
        if (_lifeTimeLeft <= StaticObjectData.GOOD_ITEM_FADE_TIME)
            if (!(_fadeOutFlasher.IsFlashing())) _fadeOutFlasher.Start(StaticObjectData.GOOD_ITEM_FADEOUT_FLASH_TIMES);
        _fadeOutFlasher.Update();
        // Expiry sets the same state as collection, so IsDestroyed reports both cases the same
        // way.
        if (_lifeTimeLeft <= 0) _currentState = STATE_DISAPPEAR;
    }
    public virtual void OnCollectedBy(BasicPlayer player) {
        if (!AudioGeneralLogicV2.IsSoundMuted()) {
            _activeSound.Play();
        }
        _currentState = STATE_DISAPPEAR;
    }
    public override bool IsDestroyed () {return _currentState == BaseGood.STATE_DISAPPEAR;}
    public override void Tick () {
        base.Tick();
        // While IsInActionState is true, a playing sound is paused. Otherwise, a sound whose
        // playback time is not 0, such as one paused mid-clip, is played again unless sound is
        // muted.
        if (MonoBasicLevel.levelManager.IsInActionState()) {
            if (_activeSound.isPlaying) _activeSound.Pause();
        } else {
            if (!(_activeSound.time == 0)) {
                if (!AudioGeneralLogicV2.IsSoundMuted()) _activeSound.Play();
            }
        }
    }
    public override void Release() {
        if (_shadow != null) {
            // Nulling the field lets a second Release skip the shadow.
            _shadow.MarkForDestruction();
            _shadow = null;
        }
        // Destruction is delayed by the clip length so that a collect sound already started can
        // finish.
        Object.Destroy(_activeSound.gameObject, _activeSound.clip.length);
        if (_particleEffect) Object.Destroy(_particleEffect);
        base.Release();
    }

    /// <summary>
    /// Marks the item as gone without the sound that OnCollectedBy plays.
    /// </summary>
    public virtual void SetCollected() {_currentState = BaseGood.STATE_DISAPPEAR;}
    public override int GetTouchRadius() {
        // Example: a base radius of 40 plus a pick-up bonus of 10 gives 50. A VIP-class item adds
        // a VIP bonus of 5 for a total of 55, but only when that bonus is positive.
        int value = StaticObjectData.GetRadius(_typeID) + MonoBasicLevel.levelManager.GetPlayer().RAG_PICKER_ADD_RADIUS.value;
        if (MonoBasicLevel.levelManager.GetPlayer().VIP_RAG_PICKER_ADD_RADIUS.value > 0) if (EntityClassifier.IsOfClass(_typeID, new int[]{EntityData.VIP_CLASS_1, EntityData.VIP_CLASS_2, EntityData.VIP_CLASS_3})) value += MonoBasicLevel.levelManager.GetPlayer().VIP_RAG_PICKER_ADD_RADIUS.value;
        return value;
    }
}
