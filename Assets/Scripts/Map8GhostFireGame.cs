/*
 * Shows one flame per saved board position and finishes once every flame has been touched. In each
 * OnActivated call, flames drift randomly and are clamped inside the bounds minus a margin. The
 * first touched flame, if any, gets a fade trigger and leaves the list. When the list is empty,
 * the hidden fig object is scaled up and its animation plays. Input stays blocked until the
 * animation stops, then the game finishes and the board positions are reset. Remaining flame
 * positions are captured on OnSelected.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Map8GhostFireGame : BaseMiniGame
{
    private List<Transform> _fireTrans;
    private Transform _figTrans;
    
    /// <summary>
    /// The largest step per axis on each call. It is not scaled by Time.deltaTime.
    /// </summary>
    static public float Drift = 0.8f;
    /// <summary>
    /// Walls are pulled inward by this many units, so flames stay clear of the edges.
    /// </summary>
    static private float _boundMargin = 60;

    private bool _startPlayingFig;
    
    private float _up;
    private float _down;
    private float _left;
    private float _right;
    
    private AudioSource _bgSound;
    
    public Map8GhostFireGame(MiniGameManager m)
        :base(m)
    {}

    public override void Attach(Transform miniGameParent)
    {
        var posList = MapMiniGameGeneralLogic.GetBoardPositions();
        
        _fireTrans = new List<Transform>();
        
        GameObject rGo = AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/GhostFireA") as GameObject;
        GameObject bGo = AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/GhostFireB") as GameObject;
        
        
        for (int i = 0; i < posList.Count; ++i) {
            var pos = posList[i];
            
            // pos.z only selects the prefab (positive for B, otherwise A). The actual z is then
            // set to -2.
            Transform t = (Object.Instantiate(pos.z > 0 ? bGo : rGo) as GameObject).transform;
            t.parent = miniGameParent;
            
            t.localPosition = new Vector3(pos.x, pos.y, -2);
            
            (t.GetComponent(typeof(Animator)) as Animator).speed = Random.Range(0.4f, 1.1f);
            (t.GetComponent(typeof(Animator)) as Animator).Play("fire_alpha", -1, 
                                                                Random.Range(0.3f, 0.8f));
            
            // Random animator speeds and start times keep the flames flickering out of step.
            _fireTrans.Add(t);
        }
        
        _figTrans = (Object.Instantiate(
            AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/Figs") as Object) as GameObject).transform;
        _figTrans.parent = miniGameParent;
        _figTrans.localPosition = Vector3.zero;
        // Zero scale hides the fig until every flame is gone.
        _figTrans.localScale = Vector3.zero;
        _startPlayingFig = false;
        
        //Bound
        Transform bound = (Object.Instantiate(AssetBundleDataV2.LoadAsset
                                              ("MenusV2/MiniGame/PinballBounds") as Object) as GameObject).transform;
        bound.parent = miniGameParent;
        bound.localPosition = Vector3.zero;
        
        // Example: an "up" marker at y = 320 gives _up = 260.
        _up = bound.Find("up").localPosition.y - _boundMargin;
        _down = bound.Find("down").localPosition.y + _boundMargin;
        _left = bound.Find("left").localPosition.x + _boundMargin;
        _right = bound.Find("right").localPosition.x - _boundMargin;
        
        GameObject go = (Object.Instantiate(AssetBundleDataV2.LoadAsset("Audio/Sound/UI/Cicida") as GameObject))
            as GameObject;
        go.transform.parent = miniGameParent;
        _bgSound = go.GetComponent(typeof(AudioSource)) as AudioSource;
        _bgSound.loop = true;
        
        if (!AudioGeneralLogicV2.IsSoundMuted())
            _bgSound.Play();
    }
    
    public override void OnSelected()
    {
        // Saves positions only while flames remain.
        if (_fireTrans.Count > 0)
            MapMiniGameGeneralLogic.CapturePositions(_fireTrans);
        
        _bgSound.Stop();
        MapMiniGameGeneralLogic.SetEnabled(false);
    }
    
    public override void OnActivated()
    {
        // Once the fig has started, each call waits for its animation to end while blocking input,
        // then finishes and returns.
        if (_startPlayingFig) {
            if (_figTrans.animation.isPlaying == false) {
                _miniGameManager.FinishGame();
                MapMiniGameGeneralLogic.ResetBoardPositions();

                MapMiniGameGeneralLogic.SetEnabled(false);
                
                return;
            }
            
            _miniGameManager.Block();
        }
        
        Vector2 v;
        for (int i = 0; i < _fireTrans.Count; i++) {
            Transform t = _fireTrans[i];
            
            // At most one flame is removed per call. The break also means flames after it do not
            // drift on that call.
            if (_miniGameManager.IsTouchingTransform(t.Find("Collider"))) {
                _miniGameManager.Block();

                (t.GetComponent(typeof(Animator)) as Animator).SetTrigger("gofade");
                
                _fireTrans.RemoveAt(i--);
                
                break;
            }
            
            // The random offset has length at most 1, so each axis moves by at most Drift.
            v = Random.insideUnitCircle;
            
            t.localPosition = new Vector3(t.localPosition.x + v.x * Drift, t.localPosition.y, t.localPosition.z);
            t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y + v.y * Drift, t.localPosition.z);
            
            // Clamping keeps flames within the inset walls.
            t.localPosition = new Vector3(Mathf.Clamp(t.localPosition.x, _left, _right), t.localPosition.y, t.localPosition.z);
            t.localPosition = new Vector3(t.localPosition.x, Mathf.Clamp(t.localPosition.y, _down, _up), t.localPosition.z);
        }
        
        // If no positions were loaded, this fires on the first call.
        if (_fireTrans.Count == 0) {
            _startPlayingFig = true;
            _figTrans.animation.Play();
            _figTrans.localScale = Vector3.one;
            
            MapMiniGameGeneralLogic.SetEnabled(true);
        }
    }
}
