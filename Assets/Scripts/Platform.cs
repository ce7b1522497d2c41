/*
 * Maintains a row of ground blocks and a set of items that scroll with the camera. SetupBlocks
 * finds the scene's "PlatformN" and "PlatformItemN" children, lays the blocks side by side to
 * cover the screen plus a border, and parks the items at a marker depth. Each UpdatePlatforms call
 * moves at most one block from one end of the row to the other. It also re-places any item that is
 * unplaced or has scrolled off the left of the view.
 */
using System;
using UnityEngine;
public class Platform
{
    protected int _sceneSuiteID;
    protected Transform _sceneTransform;
	protected int _cameraBorder;
    protected int _blockViewWidth;
    protected int _blockViewHeight;
    /// <summary>
    /// Kept sorted left to right by x; UpdatePlatforms preserves this order by rotating the array
    /// whenever it moves an end block.
    /// </summary>
    protected Transform[] _blockTransformList;
    protected int _blockNum;
    protected int _blockZPos;
    protected int _blockYPos;
    protected int _platformItemNum;
    protected Transform[] _platformItemList;
    protected int _platformItemIntervalX;
    protected Vector2 _platformItemZRange;
    protected BasicCamera _mainCamera;
    public Platform(int iSceneSuiteID, Transform iSceneTransform, BasicCamera iMainCamera)
    {
        _sceneSuiteID = iSceneSuiteID;
        _sceneTransform = iSceneTransform;
        _mainCamera = iMainCamera;
        _blockViewWidth = (int)SceneData.BLOCK_VIEW_SIZE.x;
        _blockViewHeight = (int)SceneData.BLOCK_VIEW_SIZE.y;
        _blockZPos = SceneData.BLOCK_Z_POS;
        _blockYPos = SceneData.BLOCK_Y_POS;
		_cameraBorder = SceneData.CAMERA_BORDER;
        _platformItemNum = SceneData.PLATFORM_ITEM_NUM;
        _platformItemIntervalX = SceneData.PLATFORM_ITEM_INTERVAL_X;
        _platformItemZRange = SceneData.PLATFORM_ITEM_Z_RANGE;
        SetupBlocks();
    }

    /// <summary>
    /// Only clears references; the scene transforms themselves are left untouched.
    /// </summary>
    public virtual void Release()
    {
        _sceneTransform = null;
        _mainCamera = null;
        for (int i = 0; i < _blockNum; i++)
        {
            _blockTransformList[i] = null;
        }
        _blockTransformList = null;
        for (int i = 0; i < _platformItemNum; i++)
        {
            _platformItemList[i] = null;
        }
        _platformItemList = null;
        
    }

    protected virtual int ComputeBlockYPosition()
    {
        // Height is depth times FieldOfViewTangent, plus half the block's view height times the
        // sine of the field-of-view angle, plus the configured y. The degrees are converted to
        // radians by 0.017453292, and the sum is truncated to int.
        return (int)(_blockZPos * LevelConstants.FieldOfViewTangent + _blockViewHeight * Mathf.Sin(LevelConstants.FieldOfViewDegrees * 0.017453292f) * 0.5f + _blockYPos);
    }

    protected virtual int ComputeBlockZPosition()
    {
        // Depth is pushed back by half the block's view height times the cosine of the same angle,
        // matching the sine term used for y.
        return (int)(_blockZPos 
		+ _blockViewHeight * Mathf.Cos(LevelConstants.FieldOfViewDegrees * 0.017453292f) * 0.5f);
    }

    protected virtual void SetupBlocks()
    {
        // Enough blocks to span the screen plus a border on each side, plus two. For example,
        // width 1136, border 100 and block width 512 give 1336 / 512 → 2, so 4 blocks.
        _blockNum = UnityScript.Lang.UnityBuiltins.parseInt((GlobalVars.GetScreenWidthForAspect() + _cameraBorder * 2) / _blockViewWidth) + 2;
        _blockTransformList = new Transform[_blockNum];
        SuperDebug.Log(10, _blockNum + string.Empty);
        for (int i = 0; i < _blockNum; i++)
        {
            // Each numbered child must exist. Transform.Find returns null for a missing name, and
            // setting the position below then throws.
            _blockTransformList[i] = _sceneTransform.Find("Platform" + (i + 1));
            // Block i is centred at width × (i + 0.5) − border, so the row's left edge starts at
            // −border.
            _blockTransformList[i].position = new Vector3(
			_blockViewWidth * (i + 0.5f) - _cameraBorder, 
			ComputeBlockYPosition(), 
			ComputeBlockZPosition());
        }
        _platformItemList = new Transform[_platformItemNum];
        for (int i = 0; i < _platformItemNum; i++)
        {
            _platformItemList[i] = _sceneTransform.Find("PlatformItem" + (i + 1));
            // A z equal to GlobalVars.MinCameraHeight marks an item as not yet placed, and
            // UpdatePlatforms tests for exactly this value.
            _platformItemList[i].position = new Vector3(0, 0, GlobalVars.MinCameraHeight);
        }
    }
    

    public virtual void UpdatePlatforms()
    {
        Vector3 cameraPos = MonoBasicLevel.levelManager.GetMainCamera().GetPosition();
        // If the leftmost block's left edge lies right of the screen's left edge minus the border,
        // the rightmost block moves to just left of it. The array is then rotated right to keep
        // the x order.
        if (_blockTransformList[0].position.x - _blockViewWidth / 2 > cameraPos.x - GlobalVars.GetScreenWidthForAspect() / 2 - _cameraBorder)
        {
            Transform lastTransform = _blockTransformList[_blockNum - 1];
            Vector3 newV3;
            newV3 = lastTransform.position;
            newV3.x = _blockTransformList[0].position.x - _blockViewWidth;
            lastTransform.position = newV3;
            for (int i = _blockNum - 1; i > 0; i--)
            {
                _blockTransformList[i] = _blockTransformList[i - 1];
            }
            _blockTransformList[0] = lastTransform;
        }
        else if (_blockTransformList[_blockNum - 1].position.x + _blockViewWidth / 2 < cameraPos.x + GlobalVars.GetScreenWidthForAspect() / 2 + _cameraBorder)
        {
            // Mirror case at the right end: the leftmost block moves to just past the rightmost
            // one and the array rotates left.
            Transform firstTransform = _blockTransformList[0];
            Vector3 newV3;
            newV3 = firstTransform.position;
            newV3.x = _blockTransformList[_blockNum - 1].position.x + _blockViewWidth;
            firstTransform.position = newV3;
            for (int i = 0; i < _blockNum - 1; i++)
            {
                _blockTransformList[i] = _blockTransformList[i + 1];
            }
            _blockTransformList[_blockNum - 1] = firstTransform;
        }
        for (int i = 0; i < _platformItemNum; i++)
        {
            float tZNum;
            Vector2 tV2;
            float tItemWidth;
            float tRandomX;
            
			// On first placement the item gets a random depth within _platformItemZRange and a
			// width equal to the visible x range at that depth. Its x is random, between half and
			// one and a half widths right of the camera, staggered by i × _platformItemIntervalX.
			if (_platformItemList[i].position.z == GlobalVars.MinCameraHeight)
            {
                tZNum = UnityEngine.Random.Range(_platformItemZRange.x, _platformItemZRange.y);
                tV2 = _mainCamera.GetVisibleWorldXRange(new Vector3(0, 0, tZNum));
                tItemWidth = tV2.y - tV2.x;
                tRandomX = UnityEngine.Random.Range(cameraPos.x + tItemWidth / 2 + i * _platformItemIntervalX,
                    cameraPos.x + tItemWidth / 2 * 3 + i * _platformItemIntervalX);
                // y follows the chosen depth by the same FieldOfViewTangent factor used for the
                // blocks.
                _platformItemList[i].position = new Vector3(tRandomX, tZNum * LevelConstants.FieldOfViewTangent, tZNum);
			}
			else if (_platformItemList[i].position.x < _mainCamera.GetVisibleWorldXRange(_platformItemList[i].position).x)
            {
                // Reached once an item's x falls left of the visible range at its own depth. The
                // item is then re-placed after the rightmost item using the same random depth and
                // width rule. The search starts from the item's own x, so the result is at least
                // that.
                var rightestX = _platformItemList[i].position.x;
                for (int j = 0; j < _platformItemNum; j++)
                {
                    if (rightestX < _platformItemList[j].position.x)
                    {
                        rightestX = _platformItemList[j].position.x;
                    }
                }

                tZNum = UnityEngine.Random.Range(_platformItemZRange.x, _platformItemZRange.y);
                tV2 = _mainCamera.GetVisibleWorldXRange(new Vector3(0, 0, tZNum));
                tItemWidth = tV2.y - tV2.x;
                tRandomX = UnityEngine.Random.Range(rightestX + tItemWidth / 2 + _platformItemIntervalX,
                    rightestX + tItemWidth / 2 * 3 + _platformItemIntervalX);
                _platformItemList[i].position = new Vector3(tRandomX, tZNum * LevelConstants.FieldOfViewTangent, tZNum);
            }
        }
    }

}
