/*
 * Shows a loading screen while the scene named by SceneGeneralLogic loads in the background. Awake
 * picks a random illustration from those whose level requirement the player meets, scales and
 * places it for the aspect category, and adds a dot on top. Start frees memory, then runs
 * LoadLevelWithProgress, which moves the dot each frame until loading finishes. The illustration
 * table lives in static lists that are filled on first use and kept for later visits.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class MonoTheLoading : MonoBehaviour {
    private string _nextScene;

    private GameObject _loadingCG;
	
    private GameObject _dot;
	
    private int _currentDot;

    /// <summary>
    /// Parallel lists: entry i has path PATH[i], required level LEVEL[i] and x position X[i].
    /// </summary>
    [NonSerialized]
    private static List<string> PATH = new List<string>();
    [NonSerialized]
    private static List<int> LEVEL = new List<int>();
    [NonSerialized]
    private static List<int> X = new List<int>();
    
    [NonSerialized]
    private static int MAX_DOT = 3;
    [NonSerialized]
    private static float DOT_CHANGE_TIME = 2;
    [NonSerialized]
    private static string LoadingDotPath = "MenusV2/Loading/LoadingDot";

    [NonSerialized]
    private static int DOT_OFFSET_X_ip = 35;
    [NonSerialized]
    private static int CENTER_X_ip = 182;
    [NonSerialized]
    private static int CENTER_Y_ip = -239;
    [NonSerialized]
    private static int DOT_OFFSET_X_i5 = 43;
    [NonSerialized]
    private static int CENTER_X_i5 = 219;
    [NonSerialized]
    private static int CENTER_Y_i5 = -286;

    /// <summary>
    /// Shared by Awake and LoadLevelWithProgress.
    /// </summary>
    [NonSerialized]
    private static int DOT_OFFSET_X;
    [NonSerialized]
    private static int CENTER_X;
    [NonSerialized]
    private static int CENTER_Y;

    [NonSerialized]
    private static Vector3 CG_SCALE_ip = new Vector3(1.11f, 0.834f, 1);
    [NonSerialized]
    private static Vector3 CG_SCALE_i5 = new Vector3(1.33f, 1, 1);
    [NonSerialized]
    private static Vector3 CG_SCALE;

    public virtual void Awake()
    {
		this._nextScene = SceneGeneralLogic.GetNextScene();
        this._loadingCG = GameObject.Find("LoadingCG");
        // The Standard category takes the _i5 values; every other category takes the _ip values.
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            MonoTheLoading.DOT_OFFSET_X = MonoTheLoading.DOT_OFFSET_X_i5;
            MonoTheLoading.CENTER_X = MonoTheLoading.CENTER_X_i5;
            MonoTheLoading.CENTER_Y = MonoTheLoading.CENTER_Y_i5;
            MonoTheLoading.CG_SCALE = MonoTheLoading.CG_SCALE_i5;
        }
        else
        {
            MonoTheLoading.DOT_OFFSET_X = MonoTheLoading.DOT_OFFSET_X_ip;
            MonoTheLoading.CENTER_X = MonoTheLoading.CENTER_X_ip;
            MonoTheLoading.CENTER_Y = MonoTheLoading.CENTER_Y_ip;
            MonoTheLoading.CG_SCALE = MonoTheLoading.CG_SCALE_ip;
        }
         
        int a =0;
        string cgDataPath;
        TextAsset cgDataText;
        SimpleJSON.JSONNode level_data;
        int local_num;

        // The JSON is read only while the cache is empty. The x column is chosen for the aspect
        // category at that first read and reused afterwards.
        if (MonoTheLoading.PATH.Count == 0){
            // Path, Level, x
            cgDataPath = "Data/LoadingCG";
            cgDataText = (AssetBundleData.LoadAsset(cgDataPath) as TextAsset);

            level_data = SimpleJSON.JSON.Parse(cgDataText.text)["CGData"];
            for (local_num = 0; local_num < level_data.Count; local_num++)
            {
                MonoTheLoading.PATH.Add(level_data[local_num]["Path"]);
                MonoTheLoading.LEVEL.Add(level_data[local_num]["Lv"].AsInt);
                if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
                    MonoTheLoading.X.Add(level_data[local_num]["ipadx"].AsInt);
                else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
                    MonoTheLoading.X.Add(level_data[local_num]["iphonex"].AsInt);
                else
                    MonoTheLoading.X.Add(level_data[local_num]["iphone5x"].AsInt);
            }
        }

        List<string> validPath = new List<string>();
        List<int> validX = new List<int>();

        // Keeps entries whose Lv is at or below the player's experience level; at least one must
        // qualify, because validX[random] is read below.
        for (a = 0; a < MonoTheLoading.PATH.Count; a++)
            if (PlayerGeneralLogicV2.GetExpLevel() >= MonoTheLoading.LEVEL[a])
            {
                validPath.Add(MonoTheLoading.PATH[a]);
                validX.Add(MonoTheLoading.X[a]);
            }

        // Range with int bounds excludes the upper bound, so random is a valid index into
        // validPath and validX.
        int random = UnityEngine.Random.Range(0, validPath.Count);

        this._loadingCG.transform.localScale = MonoTheLoading.CG_SCALE;
        Vector3 cgPosition = this._loadingCG.transform.position;
        cgPosition.x = validX[random];
        this._loadingCG.transform.position = cgPosition;

        _loadingCG.transform.renderer.material.mainTexture = AssetBundleDataV2.LoadAsset(validPath[random]) as Texture2D;

        this._dot = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(MonoTheLoading.LoadingDotPath) as GameObject) as GameObject;

        Vector3 dotPosition = this._dot.transform.position;
        // Starts at the leftmost of the MAX_DOT slots: -(3 - 1) / 2.0 * 35 + 182 = 147 for the _ip
        // layout.
        dotPosition.x = -(MonoTheLoading.MAX_DOT -1) / 2.0f * MonoTheLoading.DOT_OFFSET_X + MonoTheLoading.CENTER_X;
        this._dot.transform.position = dotPosition;

        dotPosition = this._dot.transform.position;
        dotPosition.y = MonoTheLoading.CENTER_Y;
        this._dot.transform.position = dotPosition;

        dotPosition = this._dot.transform.position;
        dotPosition.z = -0.1f;
        this._dot.transform.position = dotPosition;

        // The parent is set after positioning; assigning parent keeps the world position, so the
        // dot stays where it was placed.
        this._dot.transform.parent = this._loadingCG.transform;
    }

    public virtual IEnumerator Start()
    {
        // Frees unused memory before the next scene starts loading.
        AssetBundleDataV2.UnloadOnLoad();
        yield return Resources.UnloadUnusedAssets();
        {
            System.GC.Collect();
        }
        yield return StartCoroutine(LoadLevelWithProgress());
    }
				
    public virtual IEnumerator LoadLevelWithProgress()
    {
        // This value will be used to calculate the number of dots to show on the screen
        int displayProgress = 0;

        AsyncOperation async = Application.LoadLevelAsync(this._nextScene);

        while (!async.isDone)
        {
            // Counts frames, not load progress.
            displayProgress++;

            // Determine which dot position to show (0 to MAX_DOT - 1)
            _currentDot = (int)(displayProgress / MonoTheLoading.DOT_CHANGE_TIME % MonoTheLoading.MAX_DOT);

            // The dot stays centred on screen, matching its initial placement in Awake.
            float x = _currentDot * MonoTheLoading.DOT_OFFSET_X - (MonoTheLoading.MAX_DOT - 1) / 2.0f * MonoTheLoading.DOT_OFFSET_X +
                        MonoTheLoading.CENTER_X;

            // With DOT_CHANGE_TIME 2 and MAX_DOT 3, frames 1 to 6 give dots 0, 1, 1, 2, 2, 0. For
            // _ip, x therefore cycles through 147, 182 and 217, each held two frames.
            Vector3 dotPosition = this._dot.transform.position;
            dotPosition.x = x;
            this._dot.transform.position = dotPosition;

            // Wait a frame so coroutine can do its thing
            yield return null;
        }
        // Removes this component once the load reports done.
        UnityEngine.Object.Destroy(this);

        yield return Resources.UnloadUnusedAssets();
    }//End - LoadLevelWithProgress()
}
