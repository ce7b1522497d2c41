/*
 * Moves a biker between checkpoint times in one animation clip, one ride per tap. The clip stays
 * paused (speed 0) at _timeTable[_stepIx]. Touching the flip target while paused sets it playing,
 * and each call updates the speed until the next checkpoint time, where it pauses again and
 * _stepIx advances. Reaching the last entry finishes the game, clears the saved round and destroys
 * the biker. The round is restored from GetCurrentRound and saved on OnSelected while unfinished.
 */
using UnityEngine;

[System.Serializable]
public class Map5BikerGame : BaseMiniGame
{
    private Transform _bikerTrans;
    private Transform _bikerMoveTrans;
    private Transform _bikerFlipTrans;
    private AnimationState _animState;
    private AudioSource _bikeSound;

    /// <summary>
    /// Checkpoint times in seconds in "Take 001". Six entries give five rides. The array is static,
    /// so Attach's change to entry 0 affects every instance.
    /// </summary>
    static private float[] _timeTable = new float[]{0.825f, 2.214f, 3.639f, 5.242f, 6.618f, 7.9f};
    /// <summary>
    /// Both are 0.8, so the speed-shaping branch switches at 80% of a segment.
    /// </summary>
    static private float _maxSpeed = 0.8f;
    static private float _minSpeed = 0.8f;
    
    private int _stepIx;
    private bool _bikeMove;

    public Map5BikerGame(MiniGameManager m)
        :base(m)
    {}

    public override void Attach(Transform miniGameParent)
    {
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
            _timeTable[0] = 0.6f;
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
            _timeTable[0] = 0.825f;
        else
            _timeTable[0] = 0.825f;

        _bikerTrans = (Object.Instantiate(
            AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/Biker") as Object) as GameObject).transform;
        _bikerTrans.parent = miniGameParent;
        _bikerTrans.localPosition = Vector3.zero;
        _bikerMoveTrans = _bikerTrans.Find("Relative/BikeMove/biker");
        _bikerFlipTrans = _bikerMoveTrans.Find("BikeFlip");

        // OnActivated reads _timeTable[_stepIx + 1], so the stored round must be below 5 for the
        // ride to play.
        _stepIx = MapMiniGameGeneralLogic.GetCurrentRound();
        
        _bikerMoveTrans.animation.Play();
        _animState = _bikerMoveTrans.animation["Take 001"];
        // Speed 0 holds the clip at the current checkpoint. Playing first makes the state active
        // before it is paused.
        _animState.speed = 0;
        _animState.time = _timeTable[_stepIx];
        
        _bikeMove = false;
        
        GameObject go = null;
        go = (Object.Instantiate(AssetBundleDataV2.LoadAsset("Audio/Sound/NPCEffect/MotoAccelerate") 
                                         as GameObject)) as GameObject;
        go.transform.parent = miniGameParent;
        _bikeSound = go.GetComponent(typeof(AudioSource)) as AudioSource;
        
        _bikeSound.loop = false;
    }
    
    public override void OnSelected()
    {
        // Saves the round only while rides are still left.
        if (_stepIx < _timeTable.Length - 1)
            MapMiniGameGeneralLogic.SetCurrentRound(_stepIx);
        
        _bikeSound.Stop();
    }

    public override void OnActivated()
    {
        bool target = _miniGameManager.IsTouchingTransform(_bikerFlipTrans);

        if (target)
            _miniGameManager.Block();

        // A new ride starts only while the clip is paused, so taps during a ride are ignored apart
        // from blocking.
        if (target && _animState.speed == 0) {
            _bikeMove = true;
            
            if (!AudioGeneralLogicV2.IsSoundMuted())
                _bikeSound.Play();
        }
        
        if (_bikeMove) {
            if (_animState.time < _timeTable[_stepIx + 1]) {
                // lerp is the fraction of the segment already played. Up to 0.8 the speed is 0.8;
                // after that it is fraction² × 0.8. Example: segment 0.825–2.214 and time 2.0 give
                // 0.846, so the speed is about 0.572.
                float lerp = Mathf.Lerp(0, 1, (_animState.time - _timeTable[_stepIx]) / (_timeTable[_stepIx + 1] - _timeTable[_stepIx]));
                
                if (lerp > _minSpeed)
                    _animState.speed = lerp * lerp * _maxSpeed;
                else
                    _animState.speed = _maxSpeed;
            }
            else {
                // Pauses at the checkpoint and moves on to the next segment.
                _animState.speed = 0;
                ++_stepIx;
                _bikeMove = false;
            }
        }

        // True once _stepIx points at the final table entry.
        if (_stepIx >= _timeTable.Length - 1) {
            _miniGameManager.FinishGame();
            
            MapMiniGameGeneralLogic.ClearCurrentRound();
            
            Object.Destroy(_bikerTrans.gameObject);
        }
    }
}
