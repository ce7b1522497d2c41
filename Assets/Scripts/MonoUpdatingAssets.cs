/*
 * Runs the asset-update screen: it may download asset bundles, shows progress, cycles loading
 * pictures and then loads the main menu. With GlobalVars.IsOfflineMode false, Awake marks the
 * scene to be left at once. Otherwise it either shows a notice on a carrier data connection, whose
 * confirmation arms the retry timer, or arms the timer directly. Update starts the download when
 * the timer runs out, swaps the picture every 8 seconds, redraws the bar and loads the next scene.
 * The download handlers feed _curRealRatio and rearm the timer on failure, so a failed download
 * retries each second.
 */
using UnityEngine;

    [System.Serializable]
    public class MonoUpdatingAssets : MonoBehaviour
    {
        [System.NonSerialized]
        static float s_retryAssetBundleInterval = 1.0f;

        /// <summary>
        /// A positive value counts down in Update and starts a download when it reaches zero. Zero
        /// means no download is pending.
        /// </summary>
        float _retryAssetBundleTimeLeft;
        bool _enterNextScene;

        GameObject _loadingCG;
        System.Collections.Generic.List<string> _cgTextureList;
        System.Collections.Generic.List<Vector2> _cgPosList;
        int _curUpdatingCG;
        float _curUpdatingCGLeftTime;

        [System.NonSerialized]
        static float s_updatingCGInterval = 8.0f;
        [System.NonSerialized]
        static Vector3 s_updatingCGScale = new Vector3(1.109f, 1, 1);
        [System.NonSerialized]
        static float s_loadingBarPosY = -243;
        [System.NonSerialized]
        static float s_loadingBarPosYIPad = -300;
        [System.NonSerialized]
        static int s_networkTransferTitleId = 10470;
        [System.NonSerialized]
        static int s_networkTransferContentId = 10739;

        Transform _progressBar;
        Transform _progressCur;
        Transform _progressText;
        float _progressBarFullScale;
        float _progressCurMin;
        float _progressCurMax;
        Transform _speedText;

        /// <summary>
        /// The bar shows _curDispRatio, which only follows _curRealRatio upward.
        /// </summary>
        float _curDispRatio;
        float _curRealRatio;
                      
        virtual public void Awake()
        { 
            if (GlobalVars.IsOfflineMode)
            {
                if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                {
                    if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
                    {
                        // If a dialog with that tag already exists, none is made and the timer is
                        // not armed here.
                        GameObject networkTransfer =
                        MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as GameObject) as GameObject;
                                                                ((MonoGeneralSingleButtonDialog)networkTransfer.GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(s_networkTransferTitleId, s_networkTransferContentId, new CompilerGenerated.ButtonCallback(OnNetWorkTipConfirmed));
                        networkTransfer.name = "GeneralSingleButtonDialog";
                        int depth = -2;
                        Vector3 tempPos = networkTransfer.transform.position;
                        tempPos.z = depth;
                        networkTransfer.transform.position = tempPos;
                    }

                }
                else
                {
                    // A tiny positive value starts the download on the first frame longer than 0.1
                    // ms.
                    _retryAssetBundleTimeLeft = 0.0001f;
                }
                _enterNextScene = false;

            }
            else
            {
                _enterNextScene = true;
                
            }
            


            // _cgTextureList
            string path = "Data/UpdatingCG";
            TextAsset jsonTextAsset = AssetBundleData.LoadAsset(path) as TextAsset;
            // Each CGData entry needs a Path and an x/y pair under the key for the current aspect
            // category: ipad for Standard, iphone for Wide, iphone5 otherwise. An empty list makes
            // _loadUpdatingCG throw on index 0.
            var jsonNode = SimpleJSON.JSON.Parse(jsonTextAsset.text)["CGData"];
            _cgTextureList = new System.Collections.Generic.List<string>();
            _cgPosList = new System.Collections.Generic.List<Vector2>();
            for (var i = 0; i < jsonNode.Count; i++)
            {
                _cgTextureList.Add(jsonNode[i]["Path"]);
                if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
                    _cgPosList.Add(new Vector2(jsonNode[i]["ipad"]["x"].AsInt, jsonNode[i]["ipad"]["y"].AsInt));
                else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
                    _cgPosList.Add(new Vector2(jsonNode[i]["iphone"]["x"].AsInt, jsonNode[i]["iphone"]["y"].AsInt));
                else
                    _cgPosList.Add(new Vector2(jsonNode[i]["iphone5"]["x"].AsInt, jsonNode[i]["iphone5"]["y"].AsInt));
            }
            // The scene must hold objects named LoadingCG and LoadingBar with these children. Find
            // returns null otherwise, and the following lines throw.
            _loadingCG = GameObject.Find("LoadingCG");
            _loadingCG.transform.localScale = s_updatingCGScale;
            _curUpdatingCG = 0;
            _curUpdatingCGLeftTime = s_updatingCGInterval;
            
            _loadUpdatingCG();

            _speedText = GameObject.Find("LoadingBar/SpeedText").transform;

            _progressBar = GameObject.Find("LoadingBar/ProgressBar").transform;
            _progressCur = GameObject.Find("LoadingBar/Cursor").transform;
            _progressText = GameObject.Find("LoadingBar/ProgressText").transform;
            if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
            {
                float posY = s_loadingBarPosYIPad;
                Vector3 tempPos = GameObject.Find("LoadingBar").transform.localPosition;
                tempPos.y = posY;
                GameObject.Find("LoadingBar").transform.localPosition = tempPos;
            }
            else
            {
                float posY = s_loadingBarPosY;
                Vector3 tempPos = GameObject.Find("LoadingBar").transform.localPosition;
                tempPos.y = posY;
                GameObject.Find("LoadingBar").transform.localPosition = tempPos;
            }
            // The bar's starting x scale counts as full, and the cursor's starting x is its right
            // end; the left end mirrors it.
            _progressBarFullScale = _progressBar.localScale.x;
            _progressCurMax = _progressCur.localPosition.x;
            _progressCurMin = -_progressCurMax;
            // _curDispRatio is still 0 here, so the bar starts empty and the cursor starts at its
            // left end.
            _loadProgressBar();
        }

        virtual public void Update()
        {
            if (_retryAssetBundleTimeLeft > 0)
            {
                _retryAssetBundleTimeLeft -= Time.deltaTime;
                // Zeroed so that each arming starts exactly one download.
                if (_retryAssetBundleTimeLeft <= 0)
                {
                    _retryAssetBundleTimeLeft = 0;
                    MonoAssetBundleLoaderV2.GetInstance().StartDownloadAssetBundles(new CompilerGenerated.DownloadSucceededCallback(onDownloadAssetBundlesUpdate), new CompilerGenerated.DownloadFailedCallback(onDownloadAssetBundlesFinish));
                }
            }
            if (_curUpdatingCGLeftTime > 0)
            {
                _curUpdatingCGLeftTime -= Time.deltaTime;
                if (_curUpdatingCGLeftTime <= 0)
                {
                    _curUpdatingCGLeftTime = s_updatingCGInterval;
                    // Wraps to 0 after the last entry.
                    _curUpdatingCG = _curUpdatingCG + 1 < _cgTextureList.Count ? _curUpdatingCG + 1 : 0;
                    _loadUpdatingCG();
                }
            }
            
            // The display never moves backward, even if a later report gives a smaller ratio.
            if (_curDispRatio < _curRealRatio)
            {
                _curDispRatio = _curRealRatio;
                _loadProgressBar();
            }

            if (_enterNextScene)
            {
                // Cleared before loading, so the load is requested only once.
                _enterNextScene = false;

                if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
                {
                    Application.LoadLevel(SceneGeneralLogicDataV2.MainMenuIPadSceneName);
                }
                else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
                {
                    Application.LoadLevel(SceneGeneralLogicDataV2.MainMenuIPhone5SceneName);
                }
                else
                {
                    Application.LoadLevel(SceneGeneralLogicDataV2.MainMenuSceneName);
                }
            }
        }

        virtual public void OnNetWorkTipConfirmed()
        {
            // Confirming the carrier-network notice arms the same timer, so the download starts on
            // the next frame.
            _retryAssetBundleTimeLeft = 0.0001f;
        }
        void _loadUpdatingCG()
        {
            Texture2D cg = AssetBundleDataV2.LoadAsset(_cgTextureList[_curUpdatingCG]) as Texture2D;
            // Skips entries whose texture fails to load. If every entry fails, the current
            // texture is kept until the next cycle.
            int tries = 1;
            while(cg == null)
            {
                // Tries each entry at most once per call: with 4 entries, the starting one and
                // three more.
                if (tries++ >= _cgTextureList.Count)
                    return;
                _curUpdatingCG = _curUpdatingCG + 1 < _cgTextureList.Count ? _curUpdatingCG + 1 : 0;
                cg = AssetBundleDataV2.LoadAsset(_cgTextureList[_curUpdatingCG]) as Texture2D;
            }
            
            // Uses the position of the entry that actually loaded, not the one first asked for.
            float posX = _cgPosList[_curUpdatingCG].x;
            Vector3 tmpPos = _loadingCG.transform.position;
            tmpPos.x = posX;
            _loadingCG.transform.position = tmpPos;

            float posY = _cgPosList[_curUpdatingCG].y;
            tmpPos = _loadingCG.transform.position;
            tmpPos.y = posY;
            _loadingCG.transform.position = tmpPos;

            _loadingCG.transform.renderer.material.mainTexture = cg;
            
        }
        
        void _loadProgressBar()
        {
            // Bar scale and cursor follow the ratio linearly. With the cursor's right end at 200,
            // a ratio of 0.25 gives a quarter of full scale and a cursor x of −100.
            float scaleX = _progressBarFullScale * _curDispRatio;
            Vector3 tmpScale = _progressBar.localScale;
            tmpScale.x = scaleX;
            _progressBar.localScale = tmpScale;
            
            float posY = Mathf.Lerp(_progressCurMin, _progressCurMax, _curDispRatio);
            Vector3 tmpPos = _progressCur.localPosition;
            tmpPos.x = posY;
            _progressCur.localPosition = tmpPos;
		}


		private string getProperDataSize(int bytes)
		{
			string size = null;
			// Shows whole KB, then MB with one decimal from 1024 KB up. 5,000,000 bytes is 4882 KB
			// and shows "4.8M", and under 1024 bytes shows "0K".
			int kb = bytes / 1024;
			if (kb < 1024) 
			{
				size = kb + "K";
			} 
			else 
			{
				size = (kb / 1024f).ToString("f1") + "M";
			}

			return size;
		}


        private void onDownloadAssetBundlesFinish(bool success)
        {
            if (success)
            {
                // Jumps the bar straight to full and leaves the scene on the next Update.
                _curRealRatio = _curDispRatio = 1f;
                _loadProgressBar();
                SuperDebug.Log(3, "Finish");
				_enterNextScene = true;
            }
            else
            {
                SuperDebug.Log(3, "Fail");
                // Rearms the timer, so Update retries after s_retryAssetBundleInterval seconds.
                _retryAssetBundleTimeLeft = s_retryAssetBundleInterval;
            }
        }
		
		private void onDownloadAssetBundlesUpdate(int curSize, int totalSize, float speed)
		{ 
			// A total of 0 leaves the ratio unchanged, but the texts are still written.
			if(totalSize != 0)
                _curRealRatio = Mathf.Clamp((float)curSize / totalSize, 0, 1f);
			CommonMenuUIData.SetTextWithFont(_progressText, getProperDataSize(curSize) + "/" + getProperDataSize(totalSize), CommonMenuUIData.ColorBlack, false);
			// Speed is truncated to int and formatted like a byte count, with "/s" added.
			CommonMenuUIData.SetTextWithFont(_speedText, getProperDataSize((int)speed) + "/s", CommonMenuUIData.ColorBlack, false);
		}

        
    }
