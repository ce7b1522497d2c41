/*
 * Positions one background block layer so it tracks the main camera with a parallax offset. The
 * constructor reads the layer's size, start position, snapping interval and follow ratios from
 * SceneData tables indexed by layer ID. FollowCamera is then called each frame to move the block.
 */
using UnityEngine;

public class BaseLandScape
{
    protected int _sceneSuiteID;
    protected Transform _sceneTransform;
    protected int _landScapeID;
    protected float _perspectiveScreenWidth;
    protected Transform _blockTransform;
    protected int _blockViewWidth;
    protected int _blockViewHeight;
    protected Vector3 _blockInitPos;
    protected int _blockInterval;
    protected Vector2 _followCameraRatio;
    protected BasicCamera _mainCamera;

    public BaseLandScape(int iSceneSuiteID, int iLandScapeID, BasicCamera mainCamera, Transform iSceneTransform)
    {
        _sceneSuiteID = iSceneSuiteID;
        _sceneTransform = iSceneTransform;
        _landScapeID = iLandScapeID;
        _mainCamera = mainCamera;
        _blockTransform = _sceneTransform.Find(SceneData.BLOCK_NAME_DICT[_landScapeID]);
        _blockViewWidth = (int) SceneData.BLOCK_VIEW_SIZE_DICT[_landScapeID].x;
        _blockViewHeight = (int) SceneData.BLOCK_VIEW_SIZE_DICT[_landScapeID].y;
        _blockInitPos = SceneData.BLOCK_INIT_POS_DICT[_landScapeID];
        _blockInterval = SceneData.BLOCK_INTERVAL_DICT[_landScapeID];
        _followCameraRatio = SceneData.FOLLOW_CAMERA_RATIO_DICT[_landScapeID];
        InitBlockLayout();
    }

    public virtual void Release()
    {
        _sceneTransform = null;
        _blockTransform = null;
        _mainCamera = null;
    }

    protected virtual void InitBlockLayout()
    {
        Vector2 v2 = _mainCamera.GetVisibleWorldXRange(_blockInitPos);
        _perspectiveScreenWidth = v2.y - v2.x;
        _blockTransform.position = _blockInitPos;
    }

    public virtual void FollowCamera()
    {
        Vector3 cameraPos = _mainCamera.GetPosition();
        float cameraPosX = cameraPos.x;
        // Snaps the camera x to the nearest multiple of _blockInterval from the start x, then
        // moves part way back toward the camera by _followCameraRatio.x. Example: start 0,
        // interval 1000 and camera 1700 give phase 1 and delta 700. Since 700 > 500 the phase
        // becomes 2 and the target 2000. A ratio of 0.5 then gives 2000 + (1700 − 2000) × 0.5 =
        // 1850.
        int nextPhase = (int) ((cameraPosX - _blockInitPos.x) / _blockInterval);
        float delta = (cameraPosX - (nextPhase * _blockInterval) - _blockInitPos.x);
        // _blockInterval / 2 is integer division, so for an odd interval the rounding threshold is
        // rounded down.
        if (delta > _blockInterval / 2) { nextPhase++; }
        float targetX = _blockInitPos.x + nextPhase * _blockInterval;
        targetX += (cameraPosX - targetX) * _followCameraRatio.x;
        // The transform is written only when the axis value actually differs.
        if (_blockTransform.position.x != targetX)
        {
            float temp = targetX;
            Vector3 v3 = _blockTransform.position;
            v3.x = temp;
            _blockTransform.position = v3;
        }
        
        // The vertical offset is GetHeightAboveLower() scaled by the y follow ratio and added to
        // the start y, independent of the x snapping.
        float targetY = _blockInitPos.y + _mainCamera.GetHeightAboveLower() * _followCameraRatio.y;
        if (_blockTransform.position.y != targetY)
        {
            float temp = targetY;
            Vector3 v3 = _blockTransform.position;
            v3.y = temp;
            _blockTransform.position = v3;
        }
    }
}
