/*
 * Plays a sequence of animations named CGAni1 through CGAni19 on this object. After each one
 * stops, a TouchToContinue prompt appears following a short cool-down; a touch while it exists
 * removes it, plays a click sound and starts the next animation. After the last one the scene
 * changes: tutorial players with the cache enabled go to the level loading scene, otherwise the
 * story progress is reset and the main menu scene for the screen category loads.
 */
using UnityEngine;

[System.Serializable]
public class MonoMangaCG : MonoBehaviour {
    private int 
        _currentAni;                                              //index of the current cg animation being played
    
    static private int 
        MAX_CG_TO_PLAY = 19;                                      //maximum number of cg that will play

    static private string 
        TOKEN_ON_ANI_NAME = "CGAni";                              //the token we add on the animation name

    static private float 
        TOUCH_COLD_DOWN = 0.1f;                                   //cold down after one touch occurs

    /// <summary>
    /// Counts down only in frames where the current animation has stopped and no prompt exists, so
    /// the prompt appears about 0.1 seconds after the animation ends; it is reset to 0.1 on Start
    /// and when the prompt is created.
    /// </summary>
    private float 
        _touchCD;                                                 //after a new cg animation is played, where it will take a period of time for the player to touch

    private AudioSource 
        _clickSound;                                              //sound played after user touches

    public virtual void Awake() {
        _clickSound = ((GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.AllSoundPaths[AudioData.SoundIndex6]) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
        _clickSound.loop = false;
    }

    public virtual void Start() {
        _currentAni = 1;
        animation.Play(TOKEN_ON_ANI_NAME + _currentAni);
        _touchCD = TOUCH_COLD_DOWN;
    }

    public virtual void Update() {
        if (_currentAni <= MAX_CG_TO_PLAY) 
            if (!animation.IsPlaying(TOKEN_ON_ANI_NAME + _currentAni))
                if (GameObject.FindWithTag("TouchToContinue") == null) {
                    _touchCD -= Time.deltaTime;
                    if (_touchCD <= 0) {
                        _touchCD = TOUCH_COLD_DOWN;
                        CreatePromptOfTouchToContinue();
                    }
                }
        // Touches are read only while a prompt exists, so touches during an animation are ignored.
        if (GameObject.FindWithTag("TouchToContinue") != null) 
            if (Input.touchCount != 0) 
                HandleOnTouch();
    }
    
    private void OnMangaCGEnd() {
        if (GlobalVars.IsCacheEnabled)
            if (TutorialGeneralLogic.isTutorial()) {
                LevelGeneralLogicV2.SendLevelBeginPacket();
                SceneGeneralLogic.setLevelProcessFileName(SceneGeneralLogicDataV2.GameLevelSceneName);
                if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
                    Application.LoadLevel(SceneGeneralLogicDataV2.LoadingMenuSceneNameB);
                else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
                    Application.LoadLevel(SceneGeneralLogicDataV2.LoadingMenuSceneNameC);
                else
                    Application.LoadLevel(SceneGeneralLogicDataV2.LoadingMenuSceneName);
                return;
            }
        StoryGeneralLogic.SetDefaultStoryProgress();
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
            Application.LoadLevel(SceneGeneralLogicDataV2.MainMenuIPadSceneName);
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
            Application.LoadLevel(SceneGeneralLogicDataV2.MainMenuIPhone5SceneName);
        else
            Application.LoadLevel(SceneGeneralLogicDataV2.MainMenuSceneName);
    }
    
    private void HandleOnTouch() {
        GameObject t = GameObject.Find("TouchToContinue");
        MonoTouchToContinue c = t.GetComponent(typeof(MonoTouchToContinue)) as MonoTouchToContinue;
        c.Destroy();

        // Stepping past 19 ends the sequence instead of playing, and the click sound is skipped
        // while sound is muted.
        _currentAni++;
        if (_currentAni <= MAX_CG_TO_PLAY) {
            animation.Play(TOKEN_ON_ANI_NAME + _currentAni);
            if (!AudioGeneralLogicV2.IsSoundMuted())
                _clickSound.Play();
        }
        else OnMangaCGEnd();
    }

    private void CreatePromptOfTouchToContinue() {
        Object t = GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/TouchToContinue"));
        // The name is set so GameObject.Find in HandleOnTouch can locate this instance.
        t.name = "TouchToContinue";
    }

    public virtual void Destroy() {                                                                                            //destroy function
        GameObject.Destroy(this.gameObject);
        // The sound object is destroyed after the clip's length, so a click still playing can
        // finish.
        GameObject.Destroy(_clickSound.gameObject, _clickSound.clip.length);
    }
}
