/*
 * Runs a timed prayer sequence on a map. Attach places a temple trigger and a hidden pray box
 * under the map, and the manager then calls OnActivated once per frame to step a four-state
 * machine. Touching the trigger reveals the box. After 2.5 seconds an easter-egg packet is sent
 * and a start dialog opens. After five more seconds an end dialog opens whose button calls
 * OnPrayFinished, which winds down the effects and leaves the game in Done. The state and the
 * timer live in two fields that Attach resets, so Attach must run before the first frame.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Object = UnityEngine.Object;

[System.Serializable]
public class Map9PrayGame : BaseMiniGame
{
    [System.Serializable]
    public enum PrayState
    {
        WaitForTrigger = 0,
        WaitForClick = 1,
        WaitForPray = 2,
        Done = 3,
    }
    
    /// <summary>
    /// Collider child of the trigger prefab; touches are tested against it only while waiting for
    /// the trigger.
    /// </summary>
    private Transform _triggerTrans;
    private Transform _prayTrans;
    private Transform _prayBoxTrans;

    /// <summary>
    /// Holds a PrayState value as an int; the enum casts in OnActivated pick the branch to run.
    /// </summary>
    private int _state;
    /// <summary>
    /// Counts down in seconds and is reloaded on each state change: 2.5 for the click wait,
    /// PRAY_DURATION for the prayer.
    /// </summary>
    private float _timer;
    
    public Map9PrayGame(MiniGameManager manager) : base(manager)
    {
    }
    
	static int PRAY_TITLE_TEXT_ID = 10762;
	static int PRAY_START_TEXT_ID = 10763;
	static int PRAY_END_TEXT_ID = 10764;
	/// <summary>
	/// Seconds between the start dialog and the end dialog.
	/// </summary>
	static float PRAY_DURATION = 5;
    public override void Attach(Transform mapTransform)
    {
        Transform triggerRoot = ((Object.Instantiate((AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/TempleTrigger") as GameObject))) as GameObject).transform;
        
        // Both prefabs sit at the map's local origin; the pray box is hidden at the end of Attach
        // until the trigger is touched.
        _prayTrans = ((Object.Instantiate((AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/PrayBox") as GameObject))) as GameObject).transform;
        
        triggerRoot.parent = mapTransform;
        triggerRoot.localPosition = Vector3.zero;
        
        _prayTrans.parent = mapTransform;
        _prayTrans.localPosition = Vector3.zero;
        
        this._triggerTrans = triggerRoot.Find("Collider");
        this._prayBoxTrans = _prayTrans.Find("Relative/Box");
        
        _state = 0;
        _timer = 0;
        ((_prayTrans.gameObject as GameObject)).SetActive(false);
    }

    public override void OnSelected()
    {
    }

    public override void OnActivated()
    {
        // Touches on the box are consumed in every state, including Done, so the map underneath
        // does not react to them.
        if (_miniGameManager.IsTouchingTransform(_prayBoxTrans))
            _miniGameManager.Block();
        if (_state == (int)PrayState.WaitForTrigger)
        {
            if (_miniGameManager.IsTouchingTransform(_triggerTrans))
            {
                (_prayTrans.gameObject as GameObject).SetActive(true);
                // Block consumes this touch; animator state 1 then starts the box's reveal, which
                // OnPrayFinished later moves to 3.
                _miniGameManager.Block();
                ((_prayTrans.gameObject as GameObject).GetComponent(typeof(Animator)) as Animator).SetInteger("state", 1);
                _state = (int)PrayState.WaitForClick;
                _timer = 2.5f;
            }
        }
        else if (_state == (int)PrayState.WaitForClick)
        {
            if (_timer > 0)
            {
                _timer -= Time.deltaTime;
                // Example: at 60 frames a second each frame subtracts about 0.017, so the
                // 2.5-second wait ends after roughly 150 frames. The state changes inside this
                // branch, so the packet goes out once.
                if (_timer < 0)
                {
                    SyncEasterEggPacket packet = new SyncEasterEggPacket(1);
                    bool sent = MonoNetworkManagerV2.GetInstance().SendPack((packet));
                    _state = (int)PrayState.WaitForPray;

                    _timer = PRAY_DURATION;
                    
                    // If another single-button dialog is already open, no start dialog is created,
                    // but the state still advances.
                    if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
                    {
                        Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name =
                            "GeneralSingleButtonDialog";
                        (GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(
                            PRAY_TITLE_TEXT_ID, PRAY_START_TEXT_ID, null);
                    }
                    
                }
            }
        }
        else if (_state == (int)PrayState.WaitForPray)
        {
            _timer -= Time.deltaTime;
            if (_timer < 0)
            {
                // This check repeats every frame once the timer is negative, so if the start
                // dialog is still open the end dialog waits until it is gone. Only its button
                // leaves this state, through OnPrayFinished.
                if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
                {
                    Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name =
                        "GeneralSingleButtonDialog";
                    (GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(
                        PRAY_TITLE_TEXT_ID, PRAY_END_TEXT_ID, new ButtonCallback(OnPrayFinished));
                }
            }
        }
        else if (_state == (int)PrayState.Done)
        {
        
        }
    }

    public virtual void OnPrayFinished()
    {
        // The null test covers a call before Attach; the state becomes Done either way.
        if (_prayTrans != null)
        {
            (_prayTrans.gameObject.GetComponent(typeof(Animator)) as Animator).SetInteger("state",
                3);
            ((_prayTrans.Find("Relative/FlashParticle/EclipseGlow") as Transform).gameObject as GameObject).particleEmitter.emit = false;
            ((_prayTrans.Find("Relative/FlashParticle/Lightbeams") as Transform).gameObject as GameObject).particleEmitter.emit = false;
        }
        // The Done branch does no work, so the sequence stays finished until Attach resets the
        // state.
        _state = (int)PrayState.Done;
    }
}
