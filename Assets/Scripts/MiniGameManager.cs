/*
 * Owns the map's mini-games and drives whichever one is current. TryStartGame picks a registered
 * game by id and attaches it to the map, UpdateGame runs it each frame, and StopCurrentGame or
 * FinishGame detaches it. A per-frame blocking flag is cleared at the top of UpdateGame and set by
 * Block, so games and the result view can report that they consumed the touch. ShowGameResult
 * builds a result view under the current map and records its type and item, which UpdateGame uses
 * to handle a tap. Touch tests project the newest touch through the HUD camera onto a collider.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class MiniGameManager
{
    /// <summary>
    /// True only for the frame in which Block was called; UpdateGame clears it first.
    /// </summary>
    private bool _shouldBlock;

    private MonoMapPageManager _mapPageManager;
    /// <summary>
    /// Keys are game ids; each game object is created once in the constructor and reused on every
    /// start.
    /// </summary>
    private Dictionary<int, BaseMiniGame> _gameMap;

    private BaseMiniGame _currentGame;
    /// <summary>
    /// Non-null while a result view is on screen and waiting for a tap.
    /// </summary>
    private GameObject _gameResultView;

    private Transform _currentMapTransform;

    private Camera _hudCamera;

    private int _curResultType;
    private int _curResultItemID;

    public MiniGameManager(MonoMapPageManager mapPageManager)
    {
        _mapPageManager = mapPageManager;
        _gameMap = new Dictionary<int, BaseMiniGame>();
        // Needs an object tagged HUDCamera in the scene when the manager is built; all touch
        // projection goes through this camera.
        _hudCamera = ((GameObject.FindWithTag("HUDCamera").GetComponent(typeof (Camera))) as Camera);
		_gameMap[2] = new Map2ShakeGame(this);
		_gameMap[5] = new Map5BikerGame(this);
		_gameMap[8] = new Map8GhostFireGame(this);
		_gameMap[9] = new Map9PrayGame(this);
		// Id 14 is mapped to Map12BPinballGame, so callers pass 14 for that game.
		_gameMap[14] = new Map12BPinballGame(this);
    }

    static int FIRST_RESULT_TEXT_ID = 10849;
    static int SECOND_RESULT_TEXT_ID = 10850;
    public virtual void TryStartGame(int stageId, Transform stageTransform, int gameId, Transform mapTransform)
    {
        // Any running game is detached first, even if the new request ends up not starting.
        if (!RuntimeServices.EqualityOperator(_currentGame, null))
        {
			_currentGame.OnSelected();
            _currentGame = null;
        }
        bool shouldStart = false;
        int inProgressGame = MapMiniGameGeneralLogic.GetInProgressIndex();
        // Order matters. World mode rules out every game. Id 9 starts regardless of saved progress
        // and is never saved as in progress. Other ids start only when nothing is in progress or
        // when resuming the saved one. Example: with 5 saved and 8 requested, no branch matches
        // and nothing starts until game 5 is finished.
        if (MapGeneralLogicV2.IsInsideWorldMode()) shouldStart = false;
        else if (gameId == 9)
            shouldStart = true;
        else if (inProgressGame == 0)
        {
            if (_mapPageManager.IsCurrentStageActive() &&
                this._gameMap.ContainsKey(gameId) &&
                MapMiniGameGeneralLogic.IsSessionExpired())
            {
                // Saving the id before starting lets a later call with the same id resume through
                // the inProgressGame == gameId branch.
                inProgressGame = gameId;
                MapMiniGameGeneralLogic.SaveInProgressIndex(inProgressGame);
                shouldStart = true;
            }
            else
                shouldStart = false;
        }
        else if (inProgressGame == gameId)
            shouldStart = true;
        
        if (shouldStart)
        {
            _currentGame = _gameMap[gameId];
            _gameMap[gameId].Attach(mapTransform);
            // Stored so ShowGameResult can parent the result view to this map.
            _currentMapTransform = mapTransform;
        }
    }

    /// <summary>
    /// Unlike FinishGame, this keeps the saved in-progress id, so the same game can be resumed
    /// later.
    /// </summary>
    public virtual void StopCurrentGame()
    {
        if (!RuntimeServices.EqualityOperator(_currentGame, null))
        {
            _currentGame.OnSelected();
            _currentGame = null;
            _currentMapTransform = null;
        }
    }

    public virtual void UpdateGame()
    {
        // Cleared before the game runs, so IsBlocking reports a Block made during this frame's
        // OnActivated.
        _shouldBlock = false;
        if (!RuntimeServices.EqualityOperator(_currentGame, null))
        {
            _currentGame.OnActivated();
        }

        if (_gameResultView != null)
            if (IsTouchingTransform(_gameResultView.transform))
                if (_curResultType == MapMiniGameGeneralLogic.ThirdState)
                {
                    // A third-state result tears down the map page and opens the equipment detail
                    // page for the stored item; the result view reference is kept.
                    if (GameObject.FindWithTag("MapPageManager"))
                        ((GameObject.FindWithTag("MapPageManager").GetComponent(typeof (MonoMapPageManager))) as
                            MonoMapPageManager).Destroy();
                    if (GameObject.Find("EquipmentDetailPageManager") == null)
                    {
                        Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"))
                            .name = "EquipmentDetailPageManager";
                        (GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(
                            typeof (MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).Init(
                            _curResultItemID, 0, 0,
                            MonoEquipmentDetailPageManager.FROM_MAP_MINIGAME_RESULT);
                    }
                }
                else
                {
                    (_gameResultView.GetComponent(typeof (Animator)) as Animator).SetTrigger("gofade");
                    ((_gameResultView.transform.Find("FlashParticle/EclipseGlow") as Transform).gameObject as
                        GameObject).particleEmitter.emit = false;
                    ((_gameResultView.transform.Find("FlashParticle/Lightbeams") as Transform).gameObject as
                        GameObject).particleEmitter.emit = false;
                    // Dropping the reference ends tap handling for this view, and the Block keeps
                    // the same tap from reaching the map.
                    _gameResultView = null;
                    Block();
                }
    }

    public virtual bool IsBlocking()
    {
        return _shouldBlock;
    }

    public virtual void Block()
    {
        _shouldBlock = true;
    }

    /// <summary>
    /// A game must be current, because OnSelected is called without a null check. Resetting the
    /// saved index to 0 lets TryStartGame start a new game once the session check passes.
    /// </summary>
    public virtual void FinishGame()
    {
        _currentGame.OnSelected();
        _currentGame = null;
        MapMiniGameGeneralLogic.SaveInProgressIndex(0);
        MapMiniGameGeneralLogic.MarkPlayedNow();
        SyncMiniGameResultPacket packet = new SyncMiniGameResultPacket();
        bool sent = MonoNetworkManagerV2.GetInstance().SendPack((packet));
    }

    public virtual void ShowGameResult(int resultType, int amount, int itemId)
    {
        _gameResultView = ((Object.Instantiate((AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/GameResult") as GameObject))) as
            GameObject);
        // The sprite index is resultType minus one, so result type 1 shows sprites[0]; a type
        // below 1 or past the end of the array fails here.
        Transform itemTrans = _gameResultView.transform.Find("itemtrans/item");
        ((itemTrans.GetComponent(typeof (SpriteRenderer))) as SpriteRenderer).sprite =
            ((itemTrans.GetComponent(typeof (MonoSpriteContainer))) as MonoSpriteContainer).sprites[resultType - 1];
        
        _gameResultView.transform.parent = _currentMapTransform;
        _gameResultView.transform.localPosition = Vector3.zero;
        // z is set to -2 after centring on the map, which places the view in front of it along z.
        _gameResultView.transform.localPosition = new Vector3(_gameResultView.transform.localPosition.x,
            _gameResultView.transform.localPosition.y,
            -2);

        string resultText = null;
        Color resultColor = new Color();
        
        if (resultType == MapMiniGameGeneralLogic.FirstState)
        {
            // Example: an amount of 30 turns every "#1" in the localized text into "30".
            resultText =
                (LocalizationGeneralLogicData.GetText(FIRST_RESULT_TEXT_ID)).Replace("#1",
                    amount.ToString());
            resultColor = CommonMenuUIData.ColorOrange;
        }
        else if (resultType == MapMiniGameGeneralLogic.SecondState)
        {
            resultText =
                (LocalizationGeneralLogicData.GetText(SECOND_RESULT_TEXT_ID)).Replace("#1",
                    amount.ToString());
            resultColor = CommonMenuUIData.ColorSkyBlue;
        }
        else if (resultType == MapMiniGameGeneralLogic.ThirdState)
        {
            resultText = string.Empty;
            resultColor = CommonMenuUIData.ColorClear;
        }
        else
        {
            resultText = string.Empty;
            resultColor = CommonMenuUIData.ColorClear;
        }
            
        // Both labels get the same text. The shadow stays black, while the main label's white is
        // overwritten with the type colour below.
        CommonMenuUIData.SetTextWithFont(_gameResultView.transform.Find("ResultText"), resultText, CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextWithFont((_gameResultView.transform.Find("ResultText/Shadow") as Transform), resultText,
            CommonMenuUIData.ColorBlack, true);
        ((_gameResultView.transform.Find("ResultText").GetComponent(typeof (TextMesh))) as TextMesh).color = resultColor;

        // Saved for UpdateGame, which decides how a tap on the view is handled.
        _curResultType = resultType;
        _curResultItemID = itemId;
    }

    public virtual bool IsTouchingTransform(Transform target)
    {
        // Vector3.zero serves as the no-hit value, so a hit whose world point is exactly the
        // origin counts as no touch.
        return GetTouchWorldPoint(target) != Vector3.zero;
    }

    public virtual Vector3 GetTouchWorldPoint(Transform target)
    {
        Vector3 result;

        if (Input.touchCount == 0)
            result = Vector3.zero;
        else
        {
            // Only the most recent touch is tested; with two fingers down, only index 1 counts.
            Vector2 touchPosition = Input.GetTouch(Input.touchCount - 1).position;
            Vector3 screenPoint = new Vector3(touchPosition.x, touchPosition.y, 0);

            // The depth is the z distance from the camera to the target, so ScreenToWorldPoint
            // lands on the target's plane.
            screenPoint.z = target.position.z - (_hudCamera.transform as Transform).position.z;

            Vector3 worldPoint = _hudCamera.ScreenToWorldPoint(screenPoint);
            
            Vector2 point = new Vector2(worldPoint.x, worldPoint.y);

            // The target needs a Collider2D; the overlap test uses only x and y.
            if (!((target.collider2D as Collider2D).OverlapPoint(point)))
                result = Vector3.zero;
            else
                result = worldPoint;
        }

        return result;
    }
}
