/*
 * Shows a web page in a UniWebView overlay sized by screen ratios and turns messages sent from the
 * page into game actions. Start creates the view, subscribes OnReceivedMessage and OnLoadComplete,
 * sets pixel insets and loads Url. OnDestroy hides the view and removes those subscriptions, so
 * each command that destroys this GameObject also tears down the page. Update closes the overlay
 * as soon as one of several dialog tags appears. For a password change message,
 * ChangePasswordRoutine builds a signed GET request through BuildSignedUrl and runs it on the main
 * menu tab.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class MonoWebViewNotice : MonoBehaviour
{
	public string Url;
	public float leftRatio;
	public float rightRatio;
	public float topRatio;
	public float bottomRatio;
	
	/// <summary>
	/// Key handed to the RSA signer in BuildSignedUrl.
	/// </summary>
	[NonSerialized]
	private static String RsaPrivateKey = "YOUR_RSA_PRIVATE_KEY";
	
	/// <summary>
	/// Created in Start and released in OnDestroy; null before Start and after teardown.
	/// </summary>
	private UniWebView _webView;
	
	public MonoWebViewNotice()
	{
	}
	
	// Runs when script is first placed on GameObject
	public virtual void Awake()
	{
	}
	
	// Use this for initialization
	public virtual void Start()
	{
		SuperDebug.Log(2, RuntimeServices.op_Addition("WebView Start:", Url));
		
		// Only the horizontal ratios are rescaled, around the screen centre 0.5, and only when at
		// least one ratio is positive. Example: leftRatio 0.1 with scale 1.2 gives (0.1 - 0.5) *
		// 1.2 + 0.5 = 0.02.
		if (leftRatio > 0 || (rightRatio > 0 || (topRatio > 0 || !(bottomRatio <= 0))))
		{
			leftRatio = ((((leftRatio - 0.5f) * GlobalVars.ComputeScreenScale()) + 0.5f));
			rightRatio = ((((rightRatio - 0.5f) * GlobalVars.ComputeScreenScale()) + 0.5f));
		}

		_webView = ((UniWebView)(new GameObject("UniWebView").AddComponent(typeof(UniWebView))));
		_webView.OnReceivedMessage += new UniWebView.ReceivedMessageDelegate(((MonoWebViewNotice)this).OnReceivedMessage);
		_webView.OnLoadComplete += new UniWebView.LoadCompleteDelegate(((MonoWebViewNotice)this).OnLoadComplete);
		
		// Ratios become pixel insets in top, left, bottom, right order; the int casts truncate, so
		// 0.02 * 1080 = 21.6 becomes 21.
		_webView.insets = new UniWebViewEdgeInsets((int)(topRatio * UniWebViewHelper.screenHeight), (int)(leftRatio * UniWebViewHelper.screenWidth), (int)(bottomRatio * UniWebViewHelper.screenHeight), (int)(rightRatio * UniWebViewHelper.screenWidth));
		_webView.SetTransparentBackground(true);
		_webView.SetShowSpinnerWhenLoading(true);
		_webView.url = Url;
		_webView.Load();
		_webView.Show();
	}
	
	public virtual void Update()
	{
		// Returns only when none of the four tags is found; if any of them exists, the overlay
		// destroys itself. Each frame runs up to four tag searches.
		if (!(UnityEngine.GameObject.FindWithTag("ConnectionDialog") != null)) if (!(UnityEngine.GameObject.FindWithTag("ErrorDialog") != null)) if (!(UnityEngine.GameObject.FindWithTag("ExceptionAlertDialog") != null)) if (!(UnityEngine.GameObject.FindWithTag("EquipmentBoxFullDialog") != null)) return;
		Destroy(((Component)this).gameObject);
	}
	
	public virtual void OnLoadComplete(UniWebView webView, bool success, String errorMessage)
	{
		if (success)
		{
		}
		else
		{	
			SuperDebug.Log(2, RuntimeServices.op_Addition("WebView Loading Error: ", errorMessage));
		}
	}
	
	public virtual void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		MonoWebViewNotice rnp = this;
		// Every message is ignored while TutorialGeneralLogic.kvu() returns false.
		if (!(TutorialGeneralLogic.kvu())) return;
		SuperDebug.Log(2, RuntimeServices.op_Addition("command=", message.path));
		
		String pattern;
		if (String.Equals(message.path, "close"))
		{
			Destroy(((Component)this).gameObject);
		}
		else if (String.Equals(message.path, "modify_password_success"))
		{
			Destroy(((Component)this).gameObject);

			// The coroutine is started on the main menu tab because this GameObject is already
			// being destroyed, and a coroutine stops with the object that runs it.
			if (((bool)(UnityEngine.GameObject.FindWithTag("MainMenuTab"))))
			{
				((MonoMainMenuTab)(((UnityEngine.GameObject.FindWithTag("MainMenuTab")).GetComponent(typeof(MonoMainMenuTab))))).StartCoroutine(rnp.ChangePasswordRoutine());
			}
		}
		else if (String.Equals(message.path, "jump_to_map"))
		{
			Destroy(((Component)this).gameObject);

			if (message.args_string != null)
			{
				// Greedy groups: 'type=special&page=3' yields type 'special' and page '3'. With no
				// match both values are empty strings, not null, so the null checks below pass and
				// no mode is chosen.
				pattern = "type=(.*)&page=(.*)";
				System.Text.RegularExpressions.Regex pattern1 = new System.Text.RegularExpressions.Regex(pattern);
				String typeString = ((System.Text.RegularExpressions.Capture)pattern1.Match(message.args_string).Groups[1]).Value;
				String pageString = ((System.Text.RegularExpressions.Capture)pattern1.Match(message.args_string).Groups[2]).Value;
				
				SuperDebug.Log(2, RuntimeServices.op_Addition("args_string=", message.args_string));
				SuperDebug.Log(2, RuntimeServices.op_Addition("type=", typeString));
				SuperDebug.Log(2, RuntimeServices.op_Addition("page=", pageString));
				
				if (typeString != null)
				{
					if (typeString == "special")
					{
						MapGeneralLogicV2.UseSpecialMode();
						
						int index = 0;
						
						// A page that is not numeric or lies outside 1..MapGeneralLogicDataV2.jag
						// leaves special mode on but selects no stage; page 3 selects
						// MapGeneralLogicDataV2.jah + 3.
						if (pageString != null)
							if (int.TryParse(pageString, out index))
								if (index >= 1 && index <= MapGeneralLogicDataV2.jag)
									MapGeneralLogicV2.SetSpecialStage(MapGeneralLogicDataV2.jah + index);
					}
				}
			}
			
			
			// Tab 0 is activated after any jump_to_map message, whether or not the args were
			// parsed.
			if (((bool)(UnityEngine.GameObject.FindWithTag("MainMenuTab"))))
				((MonoMainMenuTab)(((UnityEngine.GameObject.FindWithTag("MainMenuTab")).GetComponent(typeof(MonoMainMenuTab))))).ChangeActiveTab(0);
		}
		else if (String.Equals(message.path, "jump_to_gacha"))
		{
			Destroy(((Component)this).gameObject);

			if (((bool)(UnityEngine.GameObject.FindWithTag("MainMenuTab"))))
				((MonoMainMenuTab)(((UnityEngine.GameObject.FindWithTag("MainMenuTab")).GetComponent(typeof(MonoMainMenuTab))))).ChangeActiveTab(2);
		}
		else if (String.Equals(message.path, "jump_to_other"))
		{
			Destroy(((Component)this).gameObject);

			if (((bool)(UnityEngine.GameObject.FindWithTag("MainMenuTab"))))
				((MonoMainMenuTab)(((UnityEngine.GameObject.FindWithTag("MainMenuTab")).GetComponent(typeof(MonoMainMenuTab))))).ChangeActiveTab(4);
		}
		else if (String.Equals(message.path, "login"))
		{
			Destroy(((Component)this).gameObject);

			if (message.args_string != null)
			{
				// The args must end with '&mobile=2' to match. Otherwise username and pwd are
				// empty strings and are still submitted.
				pattern = @"username=(.*)&password=(.*)&mobile=2";
				System.Text.RegularExpressions.Regex pattern1 = new System.Text.RegularExpressions.Regex(pattern);
				String username = ((System.Text.RegularExpressions.Capture)pattern1.Match(message.args_string).Groups[1]).Value;
				String pwd = ((System.Text.RegularExpressions.Capture)pattern1.Match(message.args_string).Groups[2]).Value;

				SuperDebug.Log(2, RuntimeServices.op_Addition("username=", username));
				
				// Passes the parsed credentials, followed by two empty strings, to the account
				// manager's SubmitPayment.
				TheBaseAccountManager.GetInstance().SubmitPayment(username, pwd, String.Empty, String.Empty);
			}
		}
		else if (String.Equals(message.path, "open_url"))
		{
			// Unlike the other commands, open_url leaves the overlay open.
			if (message.args_string != null)
			{
				pattern = @"url=(.*)";
				System.Text.RegularExpressions.Regex pattern1 = new System.Text.RegularExpressions.Regex(pattern);
				// The greedy group takes everything after the first 'url=', including any later
				// '&' pairs.
				String url = ((System.Text.RegularExpressions.Capture)pattern1.Match(message.args_string).Groups[1]).Value;

				SuperDebug.Log(2, RuntimeServices.op_Addition("args_string=", message.args_string));
				SuperDebug.Log(2, RuntimeServices.op_Addition("url=", url));

				UnityEngine.Application.OpenURL(url);
			}
		}
	}

	public virtual void OnDestroy()
	{
		SuperDebug.Log(2, "WebView Destroy");
		// Unity's bool conversion treats a destroyed component as false, so a second teardown does
		// nothing.
		if (((bool)(_webView)))
		{
			_webView.Hide();
			// This destroys the UniWebView component. The handlers are removed right after through
			// the same reference.
			UnityEngine.Object.Destroy(_webView);
			_webView.OnReceivedMessage -= new UniWebView.ReceivedMessageDelegate(((MonoWebViewNotice)this).OnReceivedMessage);
			_webView.OnLoadComplete -= new UniWebView.LoadCompleteDelegate(((MonoWebViewNotice)this).OnLoadComplete);
			_webView = null;
		}
	}
	
	/// <summary>
	/// Joins the parameters as key=value pairs in sorted key order, signs that exact string and
	/// appends the URL-escaped signature as sign. Example: {status=DONE, uid=7, time=100} gives
	/// 'url?status=DONE&amp;time=100&amp;uid=7&amp;sign=...'. Values are inserted as they are. An
	/// empty dictionary gives 'url?&amp;sign=' plus the signature of an empty string.
	/// </summary>
	private String BuildSignedUrl(String requestUrl, Dictionary<string, String> parameters)
	{
		System.Collections.Generic.List<String> keys = new System.Collections.Generic.List<String>();
		
		foreach (KeyValuePair<String, String> pair in parameters)
		{
			keys.Add(pair.Key);
		}
		
		keys.Sort();
		
		String ret = String.Empty;

		foreach (String key in keys)
		{
			String value = parameters[key];
			
			// The '&' separator is left out only for the first pair, while ret is still empty.
			ret = RuntimeServices.op_Addition(ret, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((Extensions.get_length(ret) <= 0) ? string.Empty : "&"), key), "="), value));
		}
		
		
		String newUrl = requestUrl;
		newUrl = RuntimeServices.op_Addition(newUrl, "?");
		newUrl = RuntimeServices.op_Addition(newUrl, ret);
		newUrl = RuntimeServices.op_Addition(newUrl, "&sign=");
		newUrl = RuntimeServices.op_Addition(newUrl, WWW.EscapeURL(Com.Alipay.RSAFromPkcs8.sign(ret, RsaPrivateKey, "utf-8")));

		return newUrl;
	}
	
	private IEnumerator ChangePasswordRoutine()
	{
		// Each call returns a new enumerator starting at state 0, so every run sends its own
		// request.
		return new MonoWebViewNotice.PasswordChangeGenerator(this).GetEnumerator();
	}
	
	[Serializable]
	internal sealed class PasswordChangeGenerator : Boo.Lang.GenericGenerator<WWW>
	{
		internal MonoWebViewNotice Owner;

		public PasswordChangeGenerator(MonoWebViewNotice owner)
		{
			Owner = owner;
		}
		
		// Return the IEnumerator object of the generator.
		public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
		{
			return new MonoWebViewNotice.PasswordChangeGenerator.PasswordChangeEnumerator(Owner);
		}

		[Serializable]
		internal sealed class PasswordChangeEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
		{
			internal String RequestUrl;
			internal Dictionary<string, String> FormFields;
			internal String SignedUrl;
			internal WWW Request;
			internal MonoWebViewNotice Owner;
			public PasswordChangeEnumerator(MonoWebViewNotice owner)
			{
				Owner = owner;
			}

			/// <summary>
			/// State 0 builds and sends the request, then yields the WWW so the coroutine waits for
			/// it. State 2 runs once the request is done and ends the sequence.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					RequestUrl = RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://", ServerGeneralLogic.rgh()), "/changepasswd");
					FormFields = new Dictionary<string, String>();
					FormFields.Add("status", "DONE");
					// uid and time are turned into strings by adding an empty string.
					FormFields.Add("uid", RuntimeServices.op_Addition(PlayerGeneralLogicV2.GetUserId(), string.Empty));
					FormFields.Add("time", RuntimeServices.op_Addition(GlobalVars.GetUnixTimeNow(), string.Empty));
					SignedUrl = Owner.BuildSignedUrl(RequestUrl, FormFields);
					
					SuperDebug.Log(2, SignedUrl);
					
					Request = new WWW(SignedUrl);
					
					return Yield(2, Request);
				case 2:
					YieldDefault(1);
					break;
				}
				
				return false;
			}
		}
	}
}
