/*
 * Counts device shakes and finishes once goalCount is reached. A shake counts when the squared
 * acceleration exceeds shakeThreshold at least failTime after the previous counted shake. Each
 * shake raises the particle emission and adds emitSpanInSecond to _emitTimer, which switches
 * emission off when it runs out. At the goal, the shake sprite fades and _emitTimer is reset to
 * fade seconds. When it expires, the game finishes and the pending count is cleared. The count
 * resumes from GetPendingRewardCount and is saved on OnSelected while unfinished.
 */
using UnityEngine;

[System.Serializable]
public class Map2ShakeGame : BaseMiniGame
{
    private GameObject _shakeIcon;
    private Transform _shakeSpriteTransform;
    
    /// <summary>
    /// Minimum seconds between two counted shakes.
    /// </summary>
    static private float failTime = 0.5f;
    static private int goalCount = 10;
    
    /// <summary>
    /// emitSpanInSecond is the emission time each shake adds. particleMin scales the emission rate
    /// per shake. fade is the length of the final ramp-down, in seconds.
    /// </summary>
    static private float emitSpanInSecond = 1.5f;
    static private float particleMin = 25f;
    static private float fade = 1f;
    
    /// <summary>
    /// Input.acceleration is measured in g, so this means an acceleration magnitude above √6 ≈ 2.45
    /// g.
    /// </summary>
    static private float shakeThreshold = 6f;
    
    /// <summary>
    /// Seconds since the last counted shake. Starting it at failTime lets the very first shake
    /// count at once.
    /// </summary>
    private float _timer;
    private float _emitTimer;
    
    private int _shakeCount;
    
    private GameObject _particleEffect;
    
    private bool _gameDone;
    
    public Map2ShakeGame(MiniGameManager m)
        :base(m)
    {}
    
    public override void Attach(Transform miniGameParent)
    {
        _shakeIcon = (Object.Instantiate(
            AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/shakeIcon") as Object) as GameObject);
        _shakeIcon.transform.parent = miniGameParent;
        _shakeIcon.transform.localPosition = Vector3.zero;
        _shakeSpriteTransform = _shakeIcon.transform.Find("Relative/Shake");
        
        _timer = failTime;
        // Resumes the shake count saved by an earlier unfinished session.
        _shakeCount = MapMiniGameGeneralLogic.GetPendingRewardCount();
        _gameDone = false;

        // The emitter is created only once per instance and reused on later Attach calls.
        if (_particleEffect == null)
            _particleEffect = (Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/FullScreenParticle_1") as Object) as GameObject);
        _particleEffect.transform.parent = miniGameParent;
        _particleEffect.transform.localPosition = new Vector3(0, 400, -4);
        _particleEffect.layer = LayerMask.NameToLayer("HUDLayer");
        // Emission stays off until the first counted shake.
        _particleEffect.particleEmitter.emit = false;
        _particleEffect.particleEmitter.minSize = 10f;
        _particleEffect.particleEmitter.maxSize = 15f;
        _particleEffect.particleEmitter.maxEmission = 60;
        
        Vector3 worldVelocity = _particleEffect.particleEmitter.worldVelocity;
        // Particles fall at 200 units per second and get no random z velocity.
        worldVelocity.y = -200;
        _particleEffect.particleEmitter.worldVelocity = worldVelocity;
        Vector3 rndVelocity = _particleEffect.particleEmitter.rndVelocity;
        rndVelocity.z = 0;
        _particleEffect.particleEmitter.rndVelocity = rndVelocity;
        (_particleEffect.GetComponent(typeof(ParticleAnimator)) as ParticleAnimator).autodestruct = false;

        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide) {
            Vector3 relativePos = _shakeIcon.transform.Find("Relative").localPosition;
            relativePos.x = 440;
            _shakeIcon.transform.Find("Relative").localPosition = relativePos;
        }
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard) {
            Vector3 relativePos = _shakeIcon.transform.Find("Relative").localPosition;
            relativePos.x = 375;
            relativePos.y = -230;
            _shakeIcon.transform.Find("Relative").localPosition = relativePos;
        }
    }
    
    public override void OnSelected()
    {
        if (_shakeCount < goalCount)
            MapMiniGameGeneralLogic.SetPendingRewardCount(_shakeCount);
    }
    
    public override void OnActivated()
    {
        // The shake check is read on every call, but it only counts when the gap and completion
        // checks allow it.
        bool shake = Input.acceleration.sqrMagnitude >  shakeThreshold;
        
        _timer += Time.deltaTime;
        
        if (_gameDone == false && _timer > failTime) {
            if (shake) {
                _particleEffect.particleEmitter.emit = true;
                // Rates use the count before the increment. At a count of 3, the minimum is 75 and
                // the maximum 135.
                _particleEffect.particleEmitter.minEmission = particleMin * _shakeCount;
                _particleEffect.particleEmitter.maxEmission = 60 + particleMin * _shakeCount;
                
                ++_shakeCount;
                
                _timer = 0;
                
                // Emission time adds up, so three quick shakes keep particles going for about 4.5
                // s.
                _emitTimer += emitSpanInSecond;
            }
            
            if (_shakeCount >= goalCount) {
                (_shakeSpriteTransform.GetComponent(typeof(Animator)) as Animator).SetTrigger("gofade");
                
                // Replaces any time still on _emitTimer, so the finish comes about one second
                // after the goal.
                _emitTimer = fade;
                _gameDone = true;
            }
        }
        
        if(_emitTimer > 0) {
            _emitTimer -= Time.deltaTime;
            
            // Finishing happens only on the call where the timer drops below zero, and only after
            // the goal was reached.
            if (_emitTimer < 0) {
                _particleEffect.particleEmitter.emit = false;
                
                if (_gameDone == true) {
                    _miniGameManager.FinishGame();
                    
                    MapMiniGameGeneralLogic.ClearPendingRewardCount();
                }
            }
            else if (_emitTimer < fade) {
                // Lerp(0, 1, t) is t clamped to 0–1, so in the last second both rates shrink
                // linearly. At 0.5 s left, they are half of the full values.
                float lerp = Mathf.Lerp(0, 1, (_emitTimer / fade));
                _particleEffect.particleEmitter.minEmission = lerp * (particleMin * _shakeCount);
                _particleEffect.particleEmitter.maxEmission = lerp * (60 + particleMin * _shakeCount);
            }
        }
    }
}
