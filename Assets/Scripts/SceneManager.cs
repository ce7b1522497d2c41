/*
 * Builds and drives the scene for one scene suite. It instantiates the suite's prefab, then
 * creates the platform row, the wind, one landscape layer per block, the full-screen particles and
 * an optional environment, all sharing the main camera. Update advances them in a fixed order each
 * frame, and Release tears them down.
 */
using UnityEngine;

public class SceneManager
{
    private int _sceneSuiteID;
    private GameObject _sceneView;
    private Transform _sceneTransform;
    private BaseLandScape[] _landScapeList;
    private int _landScapeNum;
    private Platform _platform;
    private FullScreenParticleEffect _fullScreenParticleEffect;
    private BaseEnvironment _environment;
    private BasicCamera _mainCamera;
    private SkinnedMeshRenderer _backRenderer;
    private SceneWind _sceneWind;


    public SceneManager(int iSceneSuiteID, BasicCamera iMainCamera)
    {
        _sceneSuiteID = iSceneSuiteID;
        _mainCamera = iMainCamera;
        // Runs before SceneData.PREFAB_NAME is read on the next line.
        SceneData.InitPrefabName(_sceneSuiteID);
        _sceneView = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset(SceneData.PREFAB_NAME) as GameObject);

        _sceneTransform = _sceneView.transform;
        // If a FrontSkin child exists, the shader of the first renderer found under it is replaced
        // by the shader with this name.
        if (_sceneTransform.Find("FrontSkin"))
        {
            ((Renderer)_sceneTransform.Find("FrontSkin").GetComponentInChildren(typeof(Renderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit No Effect");
        }
        if (_sceneTransform.Find("BackSkin"))
        {
            // Left null when the prefab has no BackSkin child, so GetBackRenderer can return null.
            _backRenderer = (SkinnedMeshRenderer)_sceneTransform.Find("BackSkin").GetComponentInChildren(typeof(SkinnedMeshRenderer));
        }
        // Created after _sceneTransform is set, because Platform and BaseLandScape look up
        // children of it in their constructors.
        _platform = new Platform(_sceneSuiteID, _sceneTransform, _mainCamera);
        // The wind defaults to (0, 120, 0) and returns to it whenever a temporary direction
        // expires.
        _sceneWind = new SceneWind(new Vector3(0, 120, 0));
        _mainCamera.SetBackgroundColor(SceneData.BACKGROUND_COLOR);
        _landScapeNum = SceneData.BLOCK_NUM;
        _landScapeList = new BaseLandScape[_landScapeNum];
        // One BaseLandScape per layer index from 0 to BLOCK_NUM − 1; each index selects that
        // layer's entries in the SceneData tables.
        for(int i = 0; i < _landScapeNum; i++)
            _landScapeList[i] = new BaseLandScape(_sceneSuiteID, i, _mainCamera, _sceneTransform);
        _fullScreenParticleEffect = new FullScreenParticleEffect(_sceneSuiteID);
        // May be null for most suites; Update and Release check for it.
        _environment = BaseEnvironment.CreateForScene(_sceneSuiteID, iMainCamera);
    }

    /// <summary>
    /// 背景是个移动的过程，但最好不要动z轴，会影响判定
    /// </summary>
    public virtual void Update()
    {
        // Platforms update first, then wind, landscapes and particles, with the environment last
        // after the suite-19 mask.
        _platform.UpdatePlatforms();
        _sceneWind.Update();
        for (int i = 0; i < _landScapeNum; i++) 
            _landScapeList[i].FollowCamera();
        _fullScreenParticleEffect.UpdateParticlePosition();

        if (_sceneSuiteID == SceneData.SCENE_SUITE_19)
        {
            // Looked up by name on every frame for suite 19.
            Transform backGroundMask = _sceneTransform.Find("SceneBackGroundMask");
            if (backGroundMask)
            {
                // The mask's y tracks camera y linearly: camera y 284 gives 8, and 402 gives 8 +
                // 10 × 118 / 118 = 18. Its x is set to camera x.
                float tYPos = 8 + 10 * (MonoBasicLevel.levelManager.GetMainCamera().GetPosition().y - 284) / 118;
                Vector3 newV3 = backGroundMask.position;
                newV3.y = tYPos;
                backGroundMask.position = newV3;
                float tXPos = MonoBasicLevel.levelManager.GetMainCamera().GetPosition().x;
                newV3 = backGroundMask.position;
                newV3.x = tXPos;
                backGroundMask.position = newV3;
            }
        }

        if (_environment != null) _environment.Update();
    }

    public virtual void Release()
    {
        _mainCamera = null;
        // Particles, platform, wind targets and landscape layers are released in turn, with the
        // environment last.
        _fullScreenParticleEffect.Release();
        _platform.Release();
        _platform = null;
        _sceneWind.DestroyAllTargets();

        _sceneWind = null;
        for (int i = 0; i < _landScapeNum; i++) 
        {
            _landScapeList[i].Release();
            _landScapeList[i] = null;
        }
        _landScapeList = null;
        _sceneTransform = null;
        _sceneView = null;

        if (_environment != null)
        {
            _environment.Release();
            _environment = null;
        }
    }

    public virtual SkinnedMeshRenderer GetBackRenderer()
    {
        return _backRenderer;
    }

    public virtual SceneWind GetSceneWind()
    {
        return _sceneWind;
    }
}
