/*
 * Runs a recurring train pass near the camera. After a countdown the train appears 5000 units left
 * of the camera and a sound plays. It then moves right at 2000 units per second, shaking the
 * camera, and is hidden once it is more than 5000 units right of the camera.
 */
using UnityEngine;

public class Scene16Environment : BaseEnvironment
{
    static Vector3 START_OFFSET = new Vector3(-5000, 135, 530);
    static Vector3 DESTROY_OFFSET = new Vector3(5000, 135, 530);
    static float SPEED = 2000;
    static float MIN_ANIM_TIME = 5;
    static float MAX_ANIM_TIME = 10;
    static float MAX_GRAY_VOLUME = 0.01f;
    static float MAX_GRAY_PITCH = 5;
    
    private GameObject _train;
    /// <summary>
    /// A positive value means waiting, a negative value starts a pass this frame, and exactly 0
    /// means the train is moving.
    /// </summary>
    private float _nextAniTimeLeft;

    public Scene16Environment(BasicCamera mainCamera) : base(mainCamera) 
    {
        _train = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Scene/16/Train") as GameObject);
        _train.transform.localScale = Vector3.zero;
        // The first pass waits MIN_ANIM_TIME (5 s); each later pass waits MAX_ANIM_TIME (10 s),
        // with no randomness.
        _nextAniTimeLeft = MIN_ANIM_TIME;
    }

    public override void Update()
    {
        float cameraX = _mainCamera.GetPosition().x;
        if (_nextAniTimeLeft > 0)
        {
            _nextAniTimeLeft -= Time.deltaTime; 
        }
        else if (_nextAniTimeLeft < 0)
        {
            _train.transform.position = new Vector3(cameraX, 0, 0) + START_OFFSET;
            // A zero scale hides the train between passes, and this scale shows it again.
            _train.transform.localScale = new Vector3(0.7f, 0.7f, -0.7f);
            _nextAniTimeLeft = 0;
            MonoBasicLevel.levelManager.GetAudioManager().PlayAudioByClipId(AudioData.SoundIndex13);
        }
        else 
        {
            float nextX = _train.transform.position.x + Time.deltaTime * SPEED;
            Vector3 newV3 = _train.transform.position;
            newV3.x = nextX;
            _train.transform.position = newV3;
            if (_train.transform.position.x > _mainCamera.GetPosition().x + DESTROY_OFFSET.x)
            {
                _train.transform.localScale = Vector3.zero;
                _nextAniTimeLeft = MAX_ANIM_TIME;
            }
            // Volume is 1 at the camera and falls linearly to 0 at the offset on the train's side.
            // At 2500 left of the camera it gives 1 − |2500 / −5000| = 0.5, so the shake is 0.01 ×
            // 0.25 and 5 × 0.25.
            float volume = 1 - Mathf.Abs((cameraX - _train.transform.position.x) / 
                (_train.transform.position.x >= cameraX ? DESTROY_OFFSET.x : START_OFFSET.x));
            MonoBasicLevel.levelManager.GetMainCamera().Shake(MAX_GRAY_VOLUME * volume * volume, MAX_GRAY_PITCH * volume * volume);
        }
    }

    public override void Release()
    {
        if (_train)
        {
            GameObject.Destroy(_train);
        }
        _nextAniTimeLeft = 0;
    }
}
