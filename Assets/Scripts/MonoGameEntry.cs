/*
 * Boots the game from its entry scene. Awake starts the analytics sessions, creates the shared
 * ExceptionCatcher, AntiCheatManager and screen-edge objects when they are missing, shows the
 * splash logo for the screen aspect, and then picks a start-up path. Update runs that path as a
 * small state machine driven by two countdown timers and the _enterIndex flag: asset-bundle
 * initialisation, then an optional version sync, then EnterIndex. The loader callbacks move the
 * machine forward on success, or re-arm a timer to retry one second later. EnterIndex chooses the
 * menu scene to reach and loads the index scene that will move on to it.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MonoGameEntry : MonoBehaviour
{
	/// <summary>
	/// Delay in seconds before a failed asset-bundle init or a failed version sync is retried.
	/// </summary>
	[NonSerialized]
	private static float RE_TIME_S = 1;

	/// <summary>
	/// Countdown to the next MonoAssetBundleLoader.Init call; it only counts while above zero, and
	/// Update fires the call once when it crosses zero.
	/// </summary>
	private float _retryAssetBundleTimeLeft;

	/// <summary>
	/// Countdown to the next version-info load; Update only advances it while the asset-bundle
	/// countdown is not running.
	/// </summary>
	private float _retryASBVersionTimeLeft;

	/// <summary>
	/// One-shot request, consumed by the next Update, to initialise game logic and call EnterIndex.
	/// </summary>
	private bool _enterIndex;



	public virtual void Awake()
	{
		MonoGameEntry self = this;
		TheTalkingDataPlugin.StartSession();
		self._initMAT();

		//实例化全局静态框架
		if (!((UnityEngine.Object) GameObject.Find("ExceptionCatcher")))
		{
			((GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Common/ExceptionCatcher"))).name =
				"ExceptionCatcher";
		}
		// Each shared object is created only when none with that name exists. The clone is renamed
		// because Instantiate appends "(Clone)", and without the rename a later Find would miss it
		// and make a second copy.
		if (!((UnityEngine.Object) GameObject.Find("AntiCheatManager")))
		{
			((GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Common/AntiCheatManager"))).name =
				"AntiCheatManager";
		}
		
		Application.targetFrameRate = GlobalVars.TargetFrameRate;

		if (GlobalVars.IsSignatureLogEnabled)
		{
			SuperDebug.Log(0, Boo.Lang.Runtime.RuntimeServices.op_Addition("Mac:", GlobalVars.GetWifiMacAddress()));
			SuperDebug.Log(0,  Boo.Lang.Runtime.RuntimeServices.op_Addition("Screen Mode:", (object) GlobalVars.GetAspectCategory()));
		}
		
		
		// The logo that does not match the aspect is hidden by scaling it to zero, and the one
		// that matches gets its texture from the asset bundle.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			GameObject.Find("IndexLogoIPhone5").transform.localScale = Vector3.zero;
			GameObject.Find("IndexLogoIPad").transform.renderer.material.mainTexture =
				AssetBundleDataV2.LoadAsset("Splash/Logo_IPad") as Texture2D;
		}
		else
		{
			GameObject.Find("IndexLogoIPad").transform.localScale = Vector3.zero;
			GameObject.Find("IndexLogoIPhone5").transform.renderer.material.mainTexture =
				AssetBundleDataV2.LoadAsset("Splash/Logo_IPhone5") as Texture2D;
		}

		self._checkFrame();
	
		// A delay of 0.0001 s makes the chosen step start on the first Update rather than inside
		// Awake. Logging-enabled runs start at asset-bundle init, offline runs go straight to the
		// version sync, and all others enter the index directly.
		if (GlobalVars.IsLoggingEnabled)
		{
			_retryAssetBundleTimeLeft = 0.0001f;
			_enterIndex = false;
		}
		else if (GlobalVars.IsOfflineMode)
		{
			_retryASBVersionTimeLeft = 0.0001f;
			_enterIndex = false;
		}
		else
		{
			_enterIndex = true;
		}
	}

	public virtual void Update()
	{
	    // Because of the else-if, at most one countdown advances per frame, while _enterIndex is
	    // checked independently of both.
	    if (_retryAssetBundleTimeLeft > 0)
	    {
	        _retryAssetBundleTimeLeft -= Time.deltaTime;

	        if (_retryAssetBundleTimeLeft <= 0)
	        {
                // Setting the timer to zero stops the countdown; only a failed-init callback
                // re-arms it.
                _retryAssetBundleTimeLeft = 0;
                MonoAssetBundleLoader.GetInstance().Init((ICallable) new CompilerGenerated.CompletionCallback(this._assetBundleInitingCallback), (ICallable) new CompilerGenerated.DownloadFailedCallback(this.assetbundle_init_callback));
	        }

	    }
	    else if (  _retryASBVersionTimeLeft > 0)
	    {
	        _retryASBVersionTimeLeft -= Time.deltaTime;

            if (_retryASBVersionTimeLeft <= 0)
            {
                _retryASBVersionTimeLeft = 0;
                StartCoroutine(MonoAssetBundleLoaderV2.GetInstance().LoadVersionInfo((ICallable) new CompilerGenerated.DownloadFailedCallback(this.this_init_resource_complete)));                
            }
	    }

	    if (_enterIndex)
	    {
	        // The flag is cleared before use so the index is entered only once.
	        _enterIndex = false;
	        GeneralLogicManagerV2.InitializeGameLogic();
	        EnterIndex();
	    }
	}

	private void assetbundle_init_callback(bool complete)
	{
		// On success the progress display is removed, then offline runs continue to the version
		// sync and all others enter the index.
		if (complete)
		{
			SuperDebug.Log(3, "Finish");

		    if ((UnityEngine.Object) GameObject.FindWithTag("AssetBundleLoadingProcess") != (UnityEngine.Object) null)
		    {
		        UnityEngine.Object.Destroy((UnityEngine.Object) GameObject.FindWithTag("AssetBundleLoadingProcess"));
		    }

		    if (GlobalVars.IsOfflineMode)
		    {
                //在初始化成功后，检测异步资源是否完成并尝试发起资源下载请求
                _retryASBVersionTimeLeft = 0.0001f;
		    }
		    else
		    {
                _enterIndex = true;
		    }		    
		}
		else
		{
			// On failure, Update repeats the whole init after RE_TIME_S seconds.
			SuperDebug.Log(3, "Fail");
            _retryAssetBundleTimeLeft = RE_TIME_S;            
		}
	}

    private void this_init_resource_complete(bool result)
    {
        if (result)
        {   
            SuperDebug.Log(3, "Resources ASB Sync Complete");
            _enterIndex = true;
        }
        else
        {
            SuperDebug.Log(3, "Resources ASB Sync Failed");
            _retryASBVersionTimeLeft = RE_TIME_S;
        }
    }




	private void _assetBundleInitingCallback(string msg)
	{
		
	    SuperDebug.Log(3, msg);

        // The progress display is created on the first message only. y = 20 - height/2 puts it 20
        // units above the lower screen edge; for example, height 640 gives y = -300.
        if ((UnityEngine.Object)GameObject.FindWithTag("AssetBundleLoadingProcess") == null)
        {
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Index/AssetBundleLoadingProcess")).name = "AssetBundleLoadingProcess";

            GameObject.FindWithTag("AssetBundleLoadingProcess").transform.position = new Vector3(0, 20 - GlobalVars.GetScreenHeightForAspect() / 2, -2.5f);
        }
        CommonMenuUIData.SetTextWithFont(GameObject.FindWithTag("AssetBundleLoadingProcess").transform.Find("FrontText"),msg,CommonMenuUIData.ColorAmber,true);

	}

	/// <summary>
	/// Gets the next scene.
	/// </summary>
	public static void EnterIndex()
	{
		//游戏初始化
		GeneralLogicManagerV2.ResetMenuState();
		
		//第三方平台初始化
		_initSdk();

		string scene = null;

        // Offline runs whose downloads are not complete go to the updating-assets scene first.
        // Otherwise the menu variant follows the aspect category, and any other category gets the
        // generic menu.
        if (GlobalVars.IsOfflineMode && !MonoAssetBundleLoaderV2.GetInstance().IsDownloadCompleted())
        {
            scene = SceneGeneralLogicDataV2.UpdatingAssetsSceneName;
        }
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            scene = SceneGeneralLogicDataV2.MainMenuIPadSceneName;
        }
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
        {
            scene = SceneGeneralLogicDataV2.MainMenuIPhone5SceneName;
        }
        else
        {
            scene = SceneGeneralLogicDataV2.MainMenuSceneName;
        }

		// The target scene is stored for MonoTheIndex, and the index scene is the one that
		// actually loads.
		MonoTheIndex.SetNextScene(scene);
		Application.LoadLevel(SceneGeneralLogicDataV2.IndexMenuSceneName);
	}

	private void _checkFrame()
	{
		// The edges survive scene loads through DontDestroyOnLoad, so this guard stops a later
		// Awake from making duplicates.
		if ((UnityEngine.Object) GameObject.Find("ScreenLeftEdge") != (UnityEngine.Object) null)
		{
			return;
		}


		GameObject leftEdge =
			(GameObject) UnityEngine.Object.Instantiate(
				(UnityEngine.Object) AssetBundleDataV2.LoadAsset("MenusV2/ScreenEdge/ScreenLeftEdge"));
		GameObject rightEdge =
			(GameObject) UnityEngine.Object.Instantiate(
				(UnityEngine.Object) AssetBundleDataV2.LoadAsset("MenusV2/ScreenEdge/ScreenRightEdge"));
		leftEdge.name = "ScreenLeftEdge";
		rightEdge.name = "ScreenRightEdge";
		UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object) leftEdge);
		UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object) rightEdge);
		// The edges sit at minus and plus half the aspect width. Integer division truncates, so a
		// width of 1137 gives -568 and 568.
		int left = -GlobalVars.GetScreenWidthForAspect() / 2;
		Vector3 pos = leftEdge.transform.position;
		pos.x = left;
		leftEdge.transform.position = pos;
		int right = GlobalVars.GetScreenWidthForAspect() / 2;
		pos = rightEdge.transform.position;
		pos.x = right;
		rightEdge.transform.position = pos;
	}

	/// <summary>
	/// 初始化MAT.
	/// </summary>
	private void _initMAT()
	{
		//初始化MAT     
		TheMATPlugin.Start(GlobalVars.ServerCodeA, GlobalVars.ServerHashA, GlobalVars.ServerCodeB,
			GlobalVars.BundleIdentifier);
		TheMATPlugin.MeasureSession();

		//AppsFlyer初始化
		AppsFlyer.setAppsFlyerKey(GlobalVars.ServerTokenB);
		AppsFlyer.trackAppLaunch();
		AppsFlyer.setCurrencyCode("CNY");
	}

	/// <summary>
	/// 初始化第三方SDK.
	/// </summary>
	private static void _initSdk()
	{
	}
}
