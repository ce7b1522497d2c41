/*
 * Creates the scene-wide particle effects for a level and keeps them following the camera along x.
 * Bonus levels use the inside-world setup, which creates a falling effect and a ground effect only
 * for tier-two worlds. Other levels pick a world effect by scene suite, and many suites get none.
 * UpdateParticlePosition is called each frame, and its null checks cover the suites and tiers that
 * created nothing.
 */
using System;
using UnityEngine;

public class FullScreenParticleEffect
{
    static public int SystemTypeStandard = 1;
    static public int SystemTypeInsideWorld = 2;
    protected GameObject _particleEffect;
    protected GameObject _groundEffect;
    protected int _sceneSuiteID;
    /// <summary>
    /// Records which setup the constructor chose. UpdateParticlePosition branches on it, and only
    /// the inside-world branch moves _groundEffect.
    /// </summary>
    public int _effSysType;

    public FullScreenParticleEffect(int sceneSuiteID)
    {
        _sceneSuiteID = sceneSuiteID;
        if (LevelGeneralLogicV2.IsBonusLevel())
        {
            _effSysType = SystemTypeInsideWorld;
            InitUIParticles();
        }
        else
        {
            _effSysType = SystemTypeStandard;
            InitWorldParticles();
        }
    }

    private void InitWorldParticles()
    {
        // Suites 14, 15, 20 and 21 load an effect, and the other listed suites leave it null. Any
        // suite not listed throws, so a new suite ID must be added here.
        if (_sceneSuiteID == SceneData.SCENE_SUITE_13) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_14) _particleEffect = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/FullScreenParticle_2") as GameObject);
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_15) _particleEffect = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/FullScreenParticle_1") as GameObject);
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_16) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_17) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_18) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_19) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_20) _particleEffect = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/FullScreenParticle_3") as GameObject);
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_21) _particleEffect = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/FullScreenParticle_4") as GameObject);
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_22) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_23) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_24) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_25) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_26) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_27) _particleEffect = null;
        else if (_sceneSuiteID == SceneData.SCENE_SUITE_28) _particleEffect = null;
        else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        // Unity's object bool test is false for null, so suites without an effect skip all
        // placement below.
        if (_particleEffect)
        {
            // The height is chosen by screen aspect category: 660 for standard and 650 for
            // ultra-wide or any other category.
            if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
            {
                _particleEffect.transform.position = new Vector3(_particleEffect.transform.position.x,
                    660, _particleEffect.transform.position.z);
            }
            else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
            {
                _particleEffect.transform.position = new Vector3(_particleEffect.transform.position.x,
                    650f, _particleEffect.transform.position.z);
            }
            else
            {
                _particleEffect.transform.position = new Vector3(_particleEffect.transform.position.x,
                    650, _particleEffect.transform.position.z);
            }
            
            // Suite 20 overrides the aspect-based height with -50.
            if (_sceneSuiteID == SceneData.SCENE_SUITE_20)
            {
                _particleEffect.transform.position = new Vector3(_particleEffect.transform.position.x,
                   -50, _particleEffect.transform.position.z);
            }
            // Runs after every height rule and lowers z by 10 from the prefab's own z.
            _particleEffect.transform.position = new Vector3(_particleEffect.transform.position.x,
                _particleEffect.transform.position.y,
                _particleEffect.transform.position.z - 10);

            // Only the first material's render queue is changed.
            _particleEffect.renderer.materials[0].renderQueue = ParticleData.DEFAULT_NORMAL_RENDER_QUEUE;
        }
    }

    private void InitUIParticles()
    {
        // Only the TierTwo environment limit gets effects; for any other tier both objects stay
        // null and nothing is shown.
        int tWorldID = InsideWorldGeneralLogic.GetStageEnvLimit(LevelGeneralLogicV2.GetLevelId());
        if (tWorldID == InsideWorldGeneralLogic.TierTwo)
        {
            _particleEffect = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/blackrain2") as GameObject);
            _particleEffect.transform.position = new Vector3(_particleEffect.transform.position.x,
               1200, _particleEffect.transform.position.z);

            _particleEffect.transform.position = new Vector3(_particleEffect.transform.position.x,
                _particleEffect.transform.position.y,
                _particleEffect.transform.position.z - 10);

            _particleEffect.renderer.materials[0].renderQueue = ParticleData.DEFAULT_NORMAL_RENDER_QUEUE;

            _groundEffect = (GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/InsideWorldRain") as GameObject);
            // The ground effect keeps this y and z; later updates change only its x.
            _groundEffect.transform.position = new Vector3(700, 185f, 400);
            // Uses the UI render queue, while the falling particles use the normal queue.
            _groundEffect.renderer.material.renderQueue = ParticleData.DEFAULT_UI_RENDER_QUEUE;
        }
    }

    public virtual void Release()
    {
        if (_particleEffect)
        {
            GameObject.Destroy(_particleEffect);
            _particleEffect = null;
        }
    }

    /// <summary>
    /// Moves the effects along x only, keeping the y and z set at creation. The main effect goes to
    /// camera x + 200 and the ground effect to camera x.
    /// </summary>
    public virtual void UpdateParticlePosition()
    {
        Vector3 pos = MonoBasicLevel.levelManager.GetMainCamera().GetPosition();
        if (_effSysType == SystemTypeStandard)
        {
            if (_particleEffect)
            {
                float temp = pos.x + 200;
                Vector3 v3 = _particleEffect.transform.position;
                v3.x = temp;
                _particleEffect.transform.position = v3;
            }
        }
        else
        {
            if (_particleEffect)
            {
                float temp = pos.x + 200;
                Vector3 v3 = _particleEffect.transform.position;
                v3.x = temp;
                _particleEffect.transform.position = v3;
            }
            if (_groundEffect)
            {
                float temp = pos.x;
                Vector3 v3 = _groundEffect.transform.position;
                v3.x = temp;
                _groundEffect.transform.position = v3;
            }
        }
    }

}
