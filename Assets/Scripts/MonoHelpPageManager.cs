/*
 * Shows the help page as a web view under a back button. Awake builds the help address from the
 * server address and a build parameter and creates the back button; Start creates the web view
 * once, with screen-fraction insets for the aspect category. Update removes the web view whenever
 * one of the four tagged modal dialogs exists and otherwise polls the back button.
 */
using System;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class MonoHelpPageManager : UnityEngine.MonoBehaviour
{
	public MonoHelpPageManager()
	{
	}

	private BackButton _backButton;

	/// <summary>
	/// Only the top inset is non-zero; the standard screen uses 0.2539 and the other categories
	/// 0.3047.
	/// </summary>
	[NonSerialized]
	private static UnityEngine.Vector4 webViewRatio480x320 = new UnityEngine.Vector4(0f, 0.3047f, 0f, 0f);

	[NonSerialized]
	private static UnityEngine.Vector4 webViewRatio854x480 = new UnityEngine.Vector4(0f, 0.3047f, 0f, 0f);

	[NonSerialized]
	private static UnityEngine.Vector4 webViewRatio960x640 = new UnityEngine.Vector4(0f, 0.2539f, 0f, 0f);

	[NonSerialized]
	private static string HELP_WEBVIEW_URL;

	private UnityEngine.GameObject _helpWebView;

	public virtual void Awake()
	{
		// The static address is rebuilt on every Awake, and the build query parameter takes
		// GlobalVars.DefaultTimeoutSeconds.
		HELP_WEBVIEW_URL = "http://" + ServerGeneralLogic.GetServerAddress() + "/" + "lanrara/hsod2_webview" + "/" + "index.php/helpInfo";
		HELP_WEBVIEW_URL = HELP_WEBVIEW_URL + "?build=" + GlobalVars.DefaultTimeoutSeconds;
		GameObject backButton = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(backButton.transform, new ButtonCallback(this.BackCallBack));
	}

	public virtual void Start()
	{
		if (_helpWebView == null)
		{
			Vector4 webViewRatioV4 = new Vector4();
			if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
			{
				webViewRatioV4 = webViewRatio960x640;
			}
			else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
			{
				webViewRatioV4 = webViewRatio854x480;
			}
			else
			{
				webViewRatioV4 = webViewRatio480x320;
			}

			_helpWebView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/WebViewNotice") as UnityEngine.GameObject);
			_helpWebView.name = "HelpWebView";
			((MonoWebViewNotice)_helpWebView.GetComponent(typeof(MonoWebViewNotice))).Url = HELP_WEBVIEW_URL;
			((MonoWebViewNotice)_helpWebView.GetComponent(typeof(MonoWebViewNotice))).leftRatio = webViewRatioV4.x;
			((MonoWebViewNotice)_helpWebView.GetComponent(typeof(MonoWebViewNotice))).topRatio = webViewRatioV4.y;
			((MonoWebViewNotice)_helpWebView.GetComponent(typeof(MonoWebViewNotice))).rightRatio = webViewRatioV4.z;
			((MonoWebViewNotice)_helpWebView.GetComponent(typeof(MonoWebViewNotice))).bottomRatio = webViewRatioV4.w;
		}
	}

	public virtual void Update()
	{
		if (UnityEngine.GameObject.FindWithTag("ConnectionDialog") != null
					|| UnityEngine.GameObject.FindWithTag("ErrorDialog") != null
					|| UnityEngine.GameObject.FindWithTag("ExceptionAlertDialog") != null
					|| UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog") != null)
		{
			// Start runs only once, so after a dialog removes the web view it stays gone while
			// this page lives; the Unity object test is false once it has been destroyed.
			if (_helpWebView)
			{
				UnityEngine.Object.Destroy(_helpWebView);
			}
		}
		else
		{
			_backButton.ProcessInput();
		}
	}

	public virtual void Destroy()
	{
		_backButton.DestroyButton();
		if (_helpWebView)
		{
			UnityEngine.Object.Destroy(_helpWebView);
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void BackCallBack()
	{
		// Unlike the other pages there is no route check: back always leads to the top menu,
		// created only if no object has that name.
		Destroy();
		if (UnityEngine.GameObject.Find("OtherTopBtnManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/OtherTopBtnManager")).name = "OtherTopBtnManager";
		}
	}
}
