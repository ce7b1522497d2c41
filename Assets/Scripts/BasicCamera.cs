/*
 * Moves a camera, created from a prefab and given a hand-set projection matrix, toward a target
 * each frame while keeping it inside limits. The constructor fixes the limits, depth and
 * projection. A caller then runs UpdateCameraMovement every frame. It asks _getCameraCastPos for
 * the target, eases toward it, clamps the result and adds any shake started by Shake.
 * SetFollowPlayer, SetRightLimit and the zoom pair each change shared state that later frames
 * read.
 */
using UnityEngine;

[System.Serializable]
public class BasicCamera
{
    [System.NonSerialized]
    public static float DefaultSmoothing = 1.5f;
    [System.NonSerialized]
    private static float[] TAN_FOV = { 4.36253f, 4.32922f, 4.29643f, 4.26412f, 4.2323f, 4.20095f, 4.17006f, 4.13962f, 4.10962f, 4.08006f, 4.05092f, 4.02219f, 3.99386f, 3.96593f, 3.93839f, 3.91123f, 3.88444f, 3.85801f, 3.83195f, 3.80623f, 3.78085f, 3.75582f, 3.73111f, 3.70672f, 3.68265f, 3.65889f, 3.63554f, 3.61228f, 3.58942f, 3.56684f, 3.54455f, 3.52254f, 3.50079f, 3.47931f, 3.4581f, 3.43714f, 3.41644f, 3.39598f, 3.37576f, 3.35579f, 3.33605f, 3.31654f, 3.29726f, 3.2782f, 3.25936f, 3.24073f, 3.22232f, 3.20411f, 3.18611f, 3.16831f, 3.15071f, 3.13331f, 3.11609f, 3.09906f, 3.08222f, 3.06556f, 3.04908f, 3.03277f, 3.01664f, 3.00068f, 2.98489f, 2.96926f, 2.95379f, 2.93849f, 2.92334f, 2.90835f, 2.89351f, 2.87882f, 2.86428f, 2.84989f, 2.83564f};
    [System.NonSerialized]
    private static float SHIFT_OFFSET_RATIO = 0.618f;

    [System.NonSerialized]
    private static int CAMERA_FOLLOW_PLAYER_LERP_SPEED = 4;

    /// <summary>
    /// Horizontal gap between the camera and the followed player. With ratio 0.618 it is 0.118 of
    /// the screen width, so 0.118 × 1136 ≈ 134.
    /// </summary>
    float _xShiftOffset;

    Camera _camera;
    Transform _cameraTransform;

    int _cameraLowerY;
    int _cameraUpperY;
    /// <summary>
    /// These limits apply to the camera centre, not to the view edges. The x limits are pulled
    /// inward by half the screen width so the view edges stay within the level span.
    /// </summary>
    int _cameraLeftX;
    int _cameraRightX;
    int _orginalCameraRightX;

    bool _isFollowPlayer;

    int _cameraNearZ;

    /// <summary>
    /// _shakeTimeLeft counts down each frame, and _totalShakeTime keeps the starting length so the
    /// amplitude can fade.
    /// </summary>
    float _shakeTimeLeft;
    float _totalShakeTime;
    float _shakeRange;

    [System.NonSerialized]
    private static float ZOOM_IN_SCALE = 1.15f;

    /// <summary>
    /// Set while zoomed. The two base values hold the projection scale entries from before the zoom
    /// so that it can be undone exactly.
    /// </summary>
    bool _zoomedIn;
    float _zoomBaseM00;
    float _zoomBaseM11;

    public BasicCamera(int lowerY, int upperY, int leftX, int rightX)
    {
        _camera = (Camera)((GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset(InLevelUIData.BasicCameraPath))).GetComponent(typeof(Camera));
        _cameraTransform = _camera.transform;
        _cameraTransform.localEulerAngles = new Vector3(
                    GlobalVars.SmoothingFactor,
                    _cameraTransform.localEulerAngles.y,
                    _cameraTransform.localEulerAngles.z);

        _cameraNearZ = GlobalVars.DefaultZLayerNear;

        _cameraLowerY = lowerY;
        _cameraUpperY = upperY;
        // Integer division: a width of 1137 gives 568, so with leftX 0 the centre can go no
        // further left than 568.
        _cameraLeftX = leftX + GlobalVars.GetScreenWidthForAspect() / 2;
        _cameraRightX = rightX - GlobalVars.GetScreenWidthForAspect() / 2;
        _orginalCameraRightX =  _cameraRightX;
        _xShiftOffset = (SHIFT_OFFSET_RATIO - 0.5f) * GlobalVars.GetScreenWidthForAspect();

        _shakeTimeLeft = 0;
        _totalShakeTime = 0;
        _shakeRange = 0;
        _isFollowPlayer = false;

        Matrix4x4 matrix = _camera.projectionMatrix;

        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
            _cameraNearZ = GlobalVars.DefaultZLayerFar;
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
            _cameraNearZ = GlobalVars.DefaultZLayerMid;

        // The index is the aspect ratio times 100 minus 130, so 1.3333 maps to 3 and 1.7778 maps
        // to 47. Ratios below 1.30 or of 2.01 and above use the nearest end of the table's 71
        // entries.
        int screenIndex = Mathf.Clamp((int)((Screen.width / (float)Screen.height) * 100 - 130), 0, TAN_FOV.Length - 1);
        // The x scale comes from the aspect-indexed table. The y scale and the depth entries come
        // from GlobalVars, and the other entries stay as the prefab set them.
        matrix.m00 = TAN_FOV[screenIndex];
        matrix.m11 = GlobalVars.AnimationSpeedD;

        matrix.m22 = GlobalVars.NoTargetId;
        matrix.m23 = GlobalVars.DragCoefficient;
        matrix.m32 = GlobalVars.UnsetValue;
        matrix.m33 = GlobalVars.DefaultVolume;

        // projectionMatrix returns a copy, so the edited matrix takes effect only when it is
        // written back.
        _camera.projectionMatrix = matrix;

        _cameraTransform.position = new Vector3(
                    _cameraTransform.position.x,
                    _cameraTransform.position.y,
                    _cameraNearZ);
    }

    public virtual void SnapToTargetPosition()
    {
        // Jumps straight to the target with no easing, clamping or shake.
        _cameraTransform.position = _getCameraCastPos();
    }

    public virtual void UpdateCameraMovement()
    {
        // The left limit is recomputed every frame from the level manager, so it can move during
        // play. The right limit changes only through SetRightLimit.
        _cameraLeftX = MonoBasicLevel.levelManager.GetLeftX() + GlobalVars.GetScreenWidthForAspect() / 2;
        // Covers a fraction deltaTime × 4 of the remaining gap per frame, about 6.7% at 60 fps.
        // Lerp clamps t, so at frames of 0.25 s or longer the camera lands on the target.
        Vector3 newPos = Vector3.Lerp(_cameraTransform.position, _getCameraCastPos(), Time.deltaTime * CAMERA_FOLLOW_PLAYER_LERP_SPEED);

        // If the limits cross, the left one wins because it is checked first.
        if (newPos.x < _cameraLeftX)
            newPos.x = _cameraLeftX;
        else if (newPos.x > _cameraRightX)
            newPos.x = _cameraRightX;

        if (newPos.y < _cameraLowerY)
            newPos.y = _cameraLowerY;
        else if (newPos.y > _cameraUpperY)
            newPos.y = _cameraUpperY;

        _cameraTransform.position = newPos;

        // Shake is added after clamping, so it can push the view past the limits. The shaken
        // position is stored, so the next frame eases from there.
        if (_shakeTimeLeft > 0)
        {
            // The amplitude fades with the square root of the time left. At half the time left the
            // range is scaled by about 0.71.
            Vector2 shakeShift = UnityEngine.Random.insideUnitCircle * _shakeRange * Mathf.Pow(_shakeTimeLeft / _totalShakeTime, 0.5f);
            _cameraTransform.position = new Vector3(_cameraTransform.position.x + shakeShift.x,
                _cameraTransform.position.y + shakeShift.y,
                _cameraTransform.position.z);
            _shakeTimeLeft -= Time.deltaTime;
        }
    }
    private Vector3 _getCameraCastPos()
    {
        Vector3 tmppos;
        // When not following, the target is the current position, so the camera holds still apart
        // from clamping.
        if (_isFollowPlayer)
        {
            BasicPlayer player = null;

            player = MonoBasicLevel.levelManager.GetPlayer();
            Vector3 pos = player.GetPosition();
            // The horizontal offset is applied in opposite directions depending on IsPlayer.
            if (player.IsPlayer())
                pos.x = pos.x - _xShiftOffset;
            else
                pos.x = pos.x + _xShiftOffset;

            pos.y = (pos.y) * GlobalVars.UiScaleFactor;
            pos.y = pos.y + GlobalVars.MaxSaveSlots;

            pos.z = _cameraNearZ + pos.z * GlobalVars.DefaultBrightness;
            tmppos = pos;
            }
        else
            tmppos = _cameraTransform.position;
        return tmppos;
    }

    public virtual void SetFollowPlayer(bool isFollowPlayer)
    {
        _isFollowPlayer = isFollowPlayer;
    }

    public virtual Vector3 GetPosition()
    {
        return _cameraTransform.position;
    }

    public virtual bool IsAtHorizontalEdge()
    {
        bool tmp = _cameraTransform.position.x - _cameraLeftX < 1.0f || _cameraRightX - _cameraTransform.position.x < 1.0f;

        return tmp;
    }

    public virtual Vector2 GetVisibleWorldXRange(Vector3 pos)
    {
        Vector2 left_right = new Vector2(0, 0);
        // Keeps the point's screen y and depth and swaps in the screen edges 0 and Screen.width.
        // The result is the world x span visible at that point's depth.
        Vector3 pos_screen_coord = _camera.WorldToScreenPoint(pos);
        pos_screen_coord.x = 0;
        left_right.x = _camera.ScreenToWorldPoint(pos_screen_coord).x;
        pos_screen_coord.x = Screen.width;
        left_right.y = _camera.ScreenToWorldPoint(pos_screen_coord).x;
        return left_right;
    }

    public virtual bool IsInsideScreen(Vector3 pos)
    {
        Vector3 pos_screen_coord = _camera.WorldToScreenPoint(pos);
        return pos_screen_coord.x <= Screen.width && pos_screen_coord.x >= 0 && pos_screen_coord.y <= Screen.height && pos_screen_coord.y >= 0 ? true : false;
    }

    public virtual bool IsInsideScreenHorizontally(Vector3 pos)
    {
        Vector3 pos_screen_coord = _camera.WorldToScreenPoint(pos);
        return pos_screen_coord.x <= Screen.width && pos_screen_coord.x >= 0 ? true : false;
    }

    public virtual Vector3 WorldToScreen(Vector3 pos)
    {
        return _camera.WorldToScreenPoint(pos);
    }

    public virtual void SetBackgroundColor(Color color)
    {
        _camera.backgroundColor = color;
    }

    public virtual float GetHeightAboveLower()
    {
        return _cameraTransform.position.y - _cameraLowerY;
    }

    public virtual void Shake(float shakeTime, float shakeRange)
    {
        // While a shake runs, a new non-zero request replaces it only if its range is at least the
        // current one. Shake(1, 0.3) during a 0.5 shake is ignored, and Shake(0, 0) stops the
        // shake.
        if (_shakeTimeLeft > 0)
        {
            if (shakeTime != 0 || shakeRange != 0)
            {
                if (_shakeRange <= shakeRange)
                {
                    _startCameraShake(shakeTime, shakeRange);
                }
            }
            else
            {
                _startCameraShake(shakeTime, shakeRange);
            }
        }
        else
        {
            _startCameraShake(shakeTime, shakeRange);
        }
    }

    private void _startCameraShake(float shakeTime, float shakeRange)
    {
        _shakeTimeLeft = shakeTime;
        _totalShakeTime = shakeTime;
        _shakeRange = shakeRange;
    }

    public virtual void SetRightLimit(int rightX)
    {
        // Saves the limit in force before overwriting it. After SetRightLimit(a) then
        // SetRightLimit(b), RestoreRightLimit returns to a's limit, not the constructor's.
        _orginalCameraRightX = _cameraRightX;
        _cameraRightX = rightX - GlobalVars.GetScreenWidthForAspect() / 2;
    }

    public virtual void RestoreRightLimit()
    {
        _cameraRightX = _orginalCameraRightX;
    }

    // Few NPCs left: the view closes in; many again: it goes back.
    public virtual void ZoomInChangeCamera()
    {
        if (_zoomedIn)
        {
            return;
        }
        Matrix4x4 matrix = _camera.projectionMatrix;
        _zoomBaseM00 = matrix.m00;
        _zoomBaseM11 = matrix.m11;
        // Larger x and y scale entries narrow the view, so an entry of 3.0 becomes 3.45.
        matrix.m00 = matrix.m00 * ZOOM_IN_SCALE;
        matrix.m11 = matrix.m11 * ZOOM_IN_SCALE;
        _camera.projectionMatrix = matrix;
        _zoomedIn = true;
    }

    public virtual void ZoomOutResetCamera()
    {
        if (!_zoomedIn)
        {
            return;
        }
        Matrix4x4 matrix = _camera.projectionMatrix;
        // Restores the saved entries rather than dividing by the scale, so no rounding drift
        // builds up.
        matrix.m00 = _zoomBaseM00;
        matrix.m11 = _zoomBaseM11;
        _camera.projectionMatrix = matrix;
        _zoomedIn = false;
    }
}
