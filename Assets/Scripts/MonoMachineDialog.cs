/*
 * Builds and runs a confirmation dialog for pulling one of four egg machines, chosen by the
 * integer passed to Init. Init must run first: it removes the unused button group, fills the
 * texts, decides from the player's balance which buttons and callbacks exist, and stores the URL
 * that Start later gives to a separately instantiated web view. Update feeds input to whichever
 * buttons were created, and tears down the web view when a connection, error or exception dialog
 * appears. The OK and chain buttons close the dialog and then run the stored callback. That
 * callback sends a single-pull packet, opens the store, or opens a second confirmation dialog
 * whose confirm button sends the chain-pull packet.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;

[Serializable]
public class MonoMachineDialog : MonoDialogBase 
{
	/// <summary>
	/// Machine type codes that Init and the pull methods compare _scanior against; any other value
	/// makes them throw.
	/// </summary>
	public static int LOW_MACHINE_TYPE = 1; 

	public static int MID_MACHINE_TYPE = 2; 

	public static int HIGH_MACHINE_TYPE = 3;  
	
	public static int VIP_MACHINE_TYPE = 4; 
	
	//各种按钮的对象
	private int _scanior;
	
	/// <summary>
	/// The button wrappers stay null when Init does not create them, and Update skips a null
	/// button.
	/// </summary>
	private GeneralFunctionButtonBase _okButton;
	
	private GeneralFunctionButtonBase _cancelButton;

	private GeneralFunctionButtonBase _chainButton;
	
	//确实按钮回调函数
	private ICallable _okCallBackFunction;

	/// <summary>
	/// Null when the chain button has no action; ChainCallBack then only closes the dialog.
	/// </summary>
	private ICallable _chainCallBackFunction;

	/// <summary>
	/// Web view margins read by Start as x = left, y = top, z = right, w = bottom ratios; one of
	/// the three is picked by screen aspect category.
	/// </summary>
	private static Vector4 WEBVIEW_RATIO_DEFAULT = new Vector4(0.2393f,0.4188f,0.2393f,0.2094f);
	
	private static Vector4 WEBVIEW_RATIO_WIDE = new Vector4(0.1907f,0.4202f,0.1907f,0.2045f);
	
	private static Vector4 WEBVIEW_RATIO_STANDARD = new Vector4(0.2112f,0.4347f,0.2112f,0.25f);
 	
	/// <summary>
	/// Localization ids passed to LocalizationGeneralLogicData.GetText; each machine type uses its
	/// own title, description, point and shortfall ids.
	/// </summary>
	private static int LOW_TITLE_TEXT_ID= 10061;
	
	private static int LOW_DESP_TEXT_ID= 10062;
	
	private static int LOW_NOT_ENOUGH_TEXT_ID= 10064;
	
	private static int LOW_POINT_TEXT_ID= 10063;
	
	private static int MID_TITLE_TEXT_ID = 10345;
	
	private static int MID_DESP_TEXT_ID = 10346;
	
	private static int MID_NOT_ENOUGH_TEXT_ID = 10348;
	
	private static int MID_POINT_TEXT_ID = 10347;
	
	private static int HIGH_TITLE_TEXT_ID = 10066;
	
	private static int HIGH_DESP_TEXT_ID = 10067;
	
	private static int HIGH_NOT_ENOUGH_TEXT_ID = 10069;
	
	private static int HIGH_POINT_TEXT_ID = 10068;

	private static int VIP_TITLE_TEXT_ID = 10656;
	
	private static int VIP_DESP_TEXT_ID = 10657;
	
	private static int VIP_NOT_ENOUGH_TEXT_ID = 10069;
	
	private static int VIP_POINT_TEXT_ID = 10658;
	
	private static int VIP_LOCKED_TEXT_ID = 10953;

	private static int CHAIN_TEXT_ID = 10672;

	private static int CHAIN_CONFIRM_TEXT_ID = 10691;

	private static int LOW_CHAIN_CONFIRM_TEXT_ID = 10692;
		
	/// <summary>
	/// Static, so every instance shares it and the last Init call wins; Start reads it when it
	/// creates the web view.
	/// </summary>
	[NonSerialized]
    private static string _gachaUrl;

    //网页对象
	private GameObject _gachaWebView;
		
	public override void Awake ()
	{
		base.Awake();
	}

	/// <summary>
	/// Sets up the whole dialog for one machine type; the layout and callbacks depend on the
	/// player's balance at the moment of the call. A value outside 1–4 throws after the unused
	/// button group has already been destroyed.
	/// </summary>
	public virtual void Init(int scanior)
	{
		_scanior = scanior;
		
		// "#1" in the localized texts is the placeholder; Regex.Replace substitutes every
		// occurrence, not just the first.
		Regex placeholderRegex = new Regex("#1");
		
		string gachaUrl = "http://" + ServerGeneralLogic.GetServerAddress() + "/lanrara/hsod2_webview/index.php/broadcastGacha?gacha_type=";
		
		string titleText = string.Empty;
		
		string despText = string.Empty;
	
		string pointText = string.Empty;
		
		string chainText = string.Empty;
	
		string okText = string.Empty;
		
		string cancelText = string.Empty;
		
		string warningText = string.Empty;
		
		// When chain pulls are enabled the prefab's "ThreeButtons" group is used and "TwoButtons"
		// is destroyed, and the other way round when they are not, so the later Find calls only
		// ever resolve inside the kept group.
		bool hasChainButton = VIPGeneralLogic.IsChainEnabled(_scanior);
		
		string buttonsName = hasChainButton ? "ThreeButtons" : "TwoButtons";
		
		string unusedButtonsName = hasChainButton ? "TwoButtons" : "ThreeButtons";
		
		Destroy(transform.Find(unusedButtonsName).gameObject);
		
		Transform okButtonCollider = transform.Find(buttonsName + "/OkButton");
		
		Transform cancelButtonCollider = transform.Find(buttonsName + "/CancelButton");
		
		// Stays null without the chain group, which is what the final chain block tests before
		// touching it.
		Transform chainButtonCollider = hasChainButton ? transform.Find(buttonsName + "/ChainButton") : null;
		
		// Each branch fills the same set of texts and callbacks. An empty okText or chainText
		// later hides that button, and an empty warningText shows no warning.
		if(scanior == LOW_MACHINE_TYPE)
		{
			gachaUrl = gachaUrl + ("1" + "&build=" + GlobalVars.DefaultTimeoutSeconds);			
			
			titleText = LocalizationGeneralLogicData.GetText(LOW_TITLE_TEXT_ID);
			
			
			despText = LocalizationGeneralLogicData.GetText(LOW_DESP_TEXT_ID);

			if(placeholderRegex.IsMatch(despText))
			{			
				despText = placeholderRegex.Replace(despText, string.Empty + PriceData.GetLowEggPrice());
			}

			pointText = LocalizationGeneralLogicData.GetText(LOW_POINT_TEXT_ID);
			
			if(placeholderRegex.IsMatch(pointText))
			{
				pointText = placeholderRegex.Replace(pointText, string.Empty + PlayerGeneralLogicV2.GetFriendPoint());			
			}
		
			cancelText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10040Alt);
			
			// The low machine is paid with friend points, not hard coins; when short, it offers no
			// OK or chain action at all, only cancel.
			if(PlayerGeneralLogicV2.GetFriendPoint() < PriceData.GetLowEggPrice())
			{
				okText = string.Empty;
				
				chainText = string.Empty;
			
				warningText = LocalizationGeneralLogicData.GetText(LOW_NOT_ENOUGH_TEXT_ID);
				
				_okCallBackFunction = null;
			
				_chainCallBackFunction = null;
				
				// With the OK button hidden, the cancel button is moved to x = 0 so it sits
				// centered alone.
				cancelButtonCollider.localPosition = new Vector3(0, cancelButtonCollider.localPosition.y, cancelButtonCollider.localPosition.z); 
			}
			else
			{
				okText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10065);

				warningText = string.Empty;
		
				_okCallBackFunction = new ButtonCallback(PullEggMachine);
				
				// A chain pull must be affordable in full: with a price of 10 and a ChainPullCount
				// of 10, the player needs at least 100, otherwise the chain text and callback stay
				// empty.
				if(PlayerGeneralLogicV2.GetFriendPoint() < PriceData.GetLowEggPrice() * VIPGeneralLogic.ChainPullCount)	
				{
					chainText = string.Empty;
					
					_chainCallBackFunction = null;
				}			
				else
				{
					chainText = LocalizationGeneralLogicData.GetText(CHAIN_TEXT_ID);
					
					_chainCallBackFunction = new ButtonCallback(PullEggMachineChain);			
				}
				
			}		
		}
		else if(scanior == MID_MACHINE_TYPE)
		{
			gachaUrl = gachaUrl + ("0" + "&build=" + GlobalVars.DefaultTimeoutSeconds);			
			
			titleText = LocalizationGeneralLogicData.GetText(MID_TITLE_TEXT_ID);
		
			despText = LocalizationGeneralLogicData.GetText(MID_DESP_TEXT_ID);			
		
			if(placeholderRegex.IsMatch(despText))
			{			
				despText = placeholderRegex.Replace(despText, string.Empty + PriceData.GetMidEggPrice());			
			}
			
			pointText = LocalizationGeneralLogicData.GetText(MID_POINT_TEXT_ID);	
	
			if(placeholderRegex.IsMatch(pointText))
			{
				pointText = placeholderRegex.Replace(pointText, string.Empty + PriceData.GetMidEggPrice());			
			}
		
			cancelText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10040Alt);

			// Mid, high and VIP machines use hard coins. When the player is short, the OK button
			// stays visible but its callback opens the store instead of pulling.
			if(PlayerGeneralLogicV2.GetHardCoins() < PriceData.GetMidEggPrice())
			{
				okText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10070);
				
				chainText = string.Empty;
			
				warningText = LocalizationGeneralLogicData.GetText(MID_NOT_ENOUGH_TEXT_ID);

				_okCallBackFunction = new ButtonCallback(GotoStore);
				
				_chainCallBackFunction = null;
				
				// The shortfall sound is played through the main menu tab's audio manager, and
				// only if both the tagged object and its component exist.
				GameObject gameObject = GameObject.FindWithTag("MainMenuTab");
				
				if(gameObject)
				{
				MonoMainMenuTab monoMainMenuTab =(MonoMainMenuTab)gameObject.GetComponent(typeof(MonoMainMenuTab));
				
				if(monoMainMenuTab)
				{
				monoMainMenuTab.GetUIAudioManager().PlaySound(AudioData.SoundIndex23);			
				
				}
				}				
			}
			else
			{			
				okText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10065);

				warningText = string.Empty;
		
				_okCallBackFunction = new ButtonCallback(PullEggMachine);
				
				if(PlayerGeneralLogicV2.GetHardCoins() < PriceData.GetMidEggPrice() * VIPGeneralLogic.ChainPullCount)	
				{
					chainText = string.Empty;
					
					_chainCallBackFunction = null;
				}			
				else
				{
					chainText = LocalizationGeneralLogicData.GetText(CHAIN_TEXT_ID);				
					
					_chainCallBackFunction = new ButtonCallback(PullEggMachineChain);			
				}
			}		
		
		}
		else if(scanior == HIGH_MACHINE_TYPE)
		{				
			gachaUrl = gachaUrl + ("0" + "&build=" + GlobalVars.DefaultTimeoutSeconds);				
			
			titleText = LocalizationGeneralLogicData.GetText(HIGH_TITLE_TEXT_ID);
			
			despText = LocalizationGeneralLogicData.GetText(HIGH_DESP_TEXT_ID);

			if(placeholderRegex.IsMatch(despText))
			{			
				despText = placeholderRegex.Replace(despText, string.Empty + PriceData.GetHighEggPrice());			
			}
			
			pointText = LocalizationGeneralLogicData.GetText(HIGH_POINT_TEXT_ID);	
	
			if(placeholderRegex.IsMatch(pointText))
			{
				pointText = placeholderRegex.Replace(pointText, string.Empty + PriceData.GetHighEggPrice());			
			}
		
			cancelText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10040Alt);

			if(PlayerGeneralLogicV2.GetHardCoins() < PriceData.GetHighEggPrice())
			{
				okText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10070);
				
				chainText = string.Empty;
			
				warningText = LocalizationGeneralLogicData.GetText(HIGH_NOT_ENOUGH_TEXT_ID);

				_okCallBackFunction = new ButtonCallback(GotoStore);
				
				_chainCallBackFunction = null;
				
				GameObject gameObject = GameObject.FindWithTag("MainMenuTab");
				
				if(gameObject)
				{
				MonoMainMenuTab monoMainMenuTab =(MonoMainMenuTab)gameObject.GetComponent(typeof(MonoMainMenuTab));
				
				if(monoMainMenuTab)
				{
				monoMainMenuTab.GetUIAudioManager().PlaySound(AudioData.SoundIndex23);	
				
				}
				}
			}
			else
			{			
				okText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10065);

				warningText = string.Empty;
		
				_okCallBackFunction = new ButtonCallback(PullEggMachine);
				
				if(PlayerGeneralLogicV2.GetHardCoins() < PriceData.GetHighEggPrice() * VIPGeneralLogic.ChainPullCount)	
				{
					chainText = string.Empty;
					
					_chainCallBackFunction = null;
				}			
				else
				{
					chainText = LocalizationGeneralLogicData.GetText(CHAIN_TEXT_ID);
					
					_chainCallBackFunction = new ButtonCallback(PullEggMachineChain);			
				}
			}				
		}
		else if(scanior == VIP_MACHINE_TYPE)
		{
			gachaUrl = gachaUrl + ("2" + "&build=" + GlobalVars.DefaultTimeoutSeconds);			
			
			titleText = LocalizationGeneralLogicData.GetText(VIP_TITLE_TEXT_ID);
			
			despText = LocalizationGeneralLogicData.GetText(VIP_DESP_TEXT_ID);

			if(placeholderRegex.IsMatch(despText))
			{			
				despText = placeholderRegex.Replace(despText, string.Empty + PriceData.GetVipEggPrice());			
			}
			
			pointText = LocalizationGeneralLogicData.GetText(VIP_POINT_TEXT_ID);	
	
			if(placeholderRegex.IsMatch(pointText))
			{
				pointText = placeholderRegex.Replace(pointText, string.Empty + PriceData.GetVipEggPrice());			
			}
		
			cancelText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10040Alt);
			
			// The VIP lock check comes before the balance check, so a locked machine shows the
			// lock warning even when the player could pay, and only cancel remains.
			if(!VIPGeneralLogic.IsVipMachineUnlocked())	
			{
				okText = string.Empty;
				
				chainText = string.Empty;
			
				warningText = LocalizationGeneralLogicData.GetText(VIP_LOCKED_TEXT_ID);
				
				_okCallBackFunction = null;
			
				_chainCallBackFunction = null;
				
				cancelButtonCollider.localPosition = new Vector3(0, cancelButtonCollider.localPosition.y, cancelButtonCollider.localPosition.z); 
			}
			else if(PlayerGeneralLogicV2.GetHardCoins() < PriceData.GetVipEggPrice())
			{
				okText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10070);
				
				chainText = string.Empty;
			
				warningText = LocalizationGeneralLogicData.GetText(VIP_NOT_ENOUGH_TEXT_ID);

				_okCallBackFunction = new ButtonCallback(GotoStore);
				
				_chainCallBackFunction = null;
				
				GameObject gameObject = GameObject.FindWithTag("MainMenuTab");
				
				if(gameObject)
				{
				MonoMainMenuTab monoMainMenuTab =(MonoMainMenuTab)gameObject.GetComponent(typeof(MonoMainMenuTab));
				
				if(monoMainMenuTab)
				{
				monoMainMenuTab.GetUIAudioManager().PlaySound(AudioData.SoundIndex23);			
				
				}
				}				
			}
			else
			{			
				okText = LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10065);

				warningText = string.Empty;
		
				_okCallBackFunction = new ButtonCallback(PullEggMachine);
				
				if(PlayerGeneralLogicV2.GetHardCoins() < PriceData.GetVipEggPrice() * VIPGeneralLogic.ChainPullCount)	
				{
					chainText = string.Empty;
					
					_chainCallBackFunction = null;
				}			
				else
				{
					chainText = LocalizationGeneralLogicData.GetText(CHAIN_TEXT_ID);
					
					_chainCallBackFunction = new ButtonCallback(PullEggMachineChain);			
				}
			}
		}
		else
		{		
			// Reached for any scanior other than the four type codes.
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		// A flag parameter is appended to the URL for each of the two role kinds the player does
		// not have.
		if(!RoleGeneralLogic.HasRole(RoleGeneralLogicData.RoleKindTwo))
		{
			gachaUrl = gachaUrl + ("&lr_mei=1");
		}
		
		if(!RoleGeneralLogic.HasRole(RoleGeneralLogicData.RoleKindThree))
		{
			gachaUrl = gachaUrl + ("&lr_bronya=1");
		}
			
		_gachaUrl = gachaUrl;
		
		CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"), titleText, CommonMenuUIData.ColorGrayMedium, true);
			
		CommonMenuUIData.SetTextWithFont(transform.Find("DespText"), despText, CommonMenuUIData.ColorGrayMedium, true);
					
		CommonMenuUIData.SetTextWithFont(transform.Find("PointText"), pointText, CommonMenuUIData.ColorGrayMedium, true);	

		CommonMenuUIData.SetTextWithFont(transform.Find("WarningText"), warningText, CommonMenuUIData.ColorOrange, true);
				
		// Short buttons are used when the chain button is present and long ones when it is not,
		// matching the kept button group. Each wrapper routes its press to OkCallBack or
		// CancelCallBack, which then use the stored callback.
		if(!string.IsNullOrEmpty(okText))
		{
			_okButton = hasChainButton ? (GeneralFunctionButtonBase)new GeneralShortFunctionButton(okButtonCollider, new ButtonCallback(OkCallBack)) :
			new GeneralLongFunctionButton(okButtonCollider, new ButtonCallback(OkCallBack));

			CommonMenuUIData.SetTextWithFont(okButtonCollider.Find("ButtonText"), okText, CommonMenuUIData.ColorWhite, true);
			
			if(!string.IsNullOrEmpty(warningText))
			{
				// The highlight shader is applied only when a warning is shown and the stored OK
				// callback does not compare equal to a new GotoStore callback under Boo's equality
				// operator.
				if(!RuntimeServices.EqualityOperator( _okCallBackFunction,  (new ButtonCallback(GotoStore))))
				{
					_okButton.ApplyHighlightShader();
				}
			}		
		}
		else
		{
			// A hidden button is only scaled to zero, not destroyed, and gets no wrapper, so
			// Update never processes its input.
			okButtonCollider.localScale = Vector3.zero;
		}
		
		if(!string.IsNullOrEmpty(cancelText))
		{		
			_cancelButton = hasChainButton ? (GeneralFunctionButtonBase)new GeneralShortFunctionButton(cancelButtonCollider, new ButtonCallback(CancelCallBack)) :
			new GeneralLongFunctionButton(cancelButtonCollider, new ButtonCallback(CancelCallBack));

			CommonMenuUIData.SetTextWithFont(cancelButtonCollider.Find("ButtonText"), cancelText, CommonMenuUIData.ColorWhite, true);
		}
		else
		{
			cancelButtonCollider.localScale = Vector3.zero;
		}	
		
		// Three outcomes for the chain button: active when affordable; shown with its text, no
		// callback and the highlight shader when the OK button exists but a chain pull is
		// unaffordable; hidden when there is no OK button either.
		if(chainButtonCollider != null)
		{
			if(!string.IsNullOrEmpty(chainText))
			{
				_chainButton = new GeneralShortFunctionButton(chainButtonCollider, new ButtonCallback(ChainCallBack));
			
				CommonMenuUIData.SetTextWithFont(chainButtonCollider.Find("ButtonText"), chainText, CommonMenuUIData.ColorWhite, true);	
			}
			else if(!RuntimeServices.EqualityOperator( _okButton,  null))
			{
				_chainButton = new GeneralShortFunctionButton(chainButtonCollider, (ICallable)null);
			
				CommonMenuUIData.SetTextById(chainButtonCollider.Find("ButtonText"), CHAIN_TEXT_ID, CommonMenuUIData.ColorWhite, true);	
				
				_chainButton.ApplyHighlightShader();		
			}
			else
			{
				chainButtonCollider.localScale = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Creates the web view once, sized by screen aspect, and points it at the URL stored by Init;
	/// the rest of the base start logic runs afterwards.
	/// </summary>
	public override void Start ()
	{
		if(!_gachaWebView)
		{
			Vector4 v4BravoBottomInGame;
			if(GlobalVars.GetAspectCategory()==GlobalVars.ScreenCategoryStandard)
			{
				v4BravoBottomInGame	= WEBVIEW_RATIO_STANDARD;
			}
			else if(GlobalVars.GetAspectCategory()==GlobalVars.ScreenCategoryWide)
			{
				v4BravoBottomInGame	= WEBVIEW_RATIO_WIDE;
			}
			else
			{
				v4BravoBottomInGame	= WEBVIEW_RATIO_DEFAULT;
			}
			
			// Instantiated without a parent, so it is not a child of this dialog and must be
			// destroyed explicitly, which Update and Destroy do.
			_gachaWebView = (GameObject)(Instantiate((AssetBundleDataV2.LoadAsset("MenusV2/General/WebViewNotice") as GameObject)));			

			_gachaWebView.name = "GachaWebView";
		
			MonoWebViewNotice monoWebViewNotice	= (MonoWebViewNotice)_gachaWebView.GetComponent(typeof(MonoWebViewNotice));

			monoWebViewNotice.Url		= _gachaUrl;
			monoWebViewNotice.leftRatio		= v4BravoBottomInGame.x;
			monoWebViewNotice.topRatio		= v4BravoBottomInGame.y;
			monoWebViewNotice.rightRatio            = v4BravoBottomInGame.z;
			monoWebViewNotice.bottomRatio	= v4BravoBottomInGame.w;
		}
		
		base.Start();
	}

	public override void Update ()
	{
		base.Update();
		
		// While any of these tagged dialogs exists, the web view is destroyed and no button input
		// is processed. Start is the only place that creates the web view.
		if(GameObject.FindWithTag("ConnectionDialog") != null ||
		GameObject.FindWithTag("ErrorDialog") != null ||
		GameObject.FindWithTag("ExceptionAlertDialog") != null)
		{
			if(_gachaWebView)
			{
				Destroy(_gachaWebView);
			}
			
			return;
		}
		
		// Buttons take input only while the dialog reports itself active.
		if(IsActive() && _okButton != null)
		{
			_okButton.ProcessInput();
		}
		
		if(IsActive() && _cancelButton != null)
		{
			_cancelButton.ProcessInput();
		}
		
		if(IsActive() && _chainButton != null)
		{
			_chainButton.ProcessInput();
		}
	}
		
	/// <summary>
	/// The order is: close this dialog, close the machine page manager if one is found, then run
	/// the stored callback (pull or store). Nothing runs when the callback is null.
	/// </summary>
	public virtual void OkCallBack ()
	{
		Destroy();
				
		GameObject gameObject = GameObject.FindWithTag("MachinePageManager");
		
		if(gameObject)
		{
			MonoMachinePageManager monoMachinePageManager =(MonoMachinePageManager)gameObject.GetComponent(typeof(MonoMachinePageManager));
		
			if(monoMachinePageManager)
			{
				monoMachinePageManager.Destroy();
			}
		}
				
		if(!RuntimeServices.EqualityOperator( _okCallBackFunction,  null))
		{			
			object ret = _okCallBackFunction.Call(new object[0]);
		}
	}
	
	/// <summary>
	/// Unlike OkCallBack, this leaves the machine page manager alone; DoPullEggMachineChain closes
	/// it only if the pull is confirmed.
	/// </summary>
	public virtual void ChainCallBack ()
	{
		Destroy();
		
		if(!RuntimeServices.EqualityOperator( _chainCallBackFunction,  null))
		{	
			object ret = _chainCallBackFunction.Call(new object[0]);
		}
	}	
	
	public virtual void CancelCallBack ()
	{
		Destroy();
	}
	
	/// <summary>
	/// Sends a single pull for the current machine type. The wire code does not equal the type
	/// constant: LOW 1 → 1, MID 2 → 3, HIGH 3 → 2, VIP 4 → 4.
	/// </summary>
	public virtual void PullEggMachine()
	{	
		int machineType;
		
		machineType = 0;					
		
		if(_scanior == LOW_MACHINE_TYPE)
		{
			machineType = 1;
		}
		else if(_scanior == MID_MACHINE_TYPE)
		{
			machineType = 3;
		}
		else if(_scanior == HIGH_MACHINE_TYPE)								
		{						
			machineType = 2;				
		}										
		else if(_scanior == VIP_MACHINE_TYPE)								
		{						
			machineType = 4;			
		}
		
		else			
		{								
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);		
		}	
				
		// The result of SendPack is not checked.
		UseEggMachinePacket recoveryRecordPacket = new UseEggMachinePacket((byte)machineType);			
							
		MonoNetworkManagerV2 monoNetworkManagerV2 = MonoNetworkManagerV2.GetInstance();					
										
		bool okay = monoNetworkManagerV2.SendPack(recoveryRecordPacket);
		
		GameObject gameObject = GameObject.FindWithTag("PlayerProps");
				
		if(gameObject)				
		{								
			MonoPlayerProps monoPlayerProps = (MonoPlayerProps)gameObject.GetComponent(typeof(MonoPlayerProps));					
			
			// Passes the soft coin balance read right after the packet is sent to the player props
			// object, which must exist and be tagged "PlayerProps".
			monoPlayerProps.HoldSoftCoinForGacha(PlayerGeneralLogicV2.GetSoftCoins());			
		}		
	}	
	
	/// <summary>
	/// Opens a second confirmation dialog for a chain pull; it does nothing if a dialog tagged
	/// "GeneralDoubleButtonDialog" already exists, so repeated presses cannot stack them.
	/// </summary>
	public virtual void PullEggMachineChain() 
	{
		if(GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)		
		{
		
		string despText = null;
			
		string machineCost = null;			
		
		// "#2" in the confirm text becomes the pull count and "#1" the total price. With a price
		// of 5 and a count of 10, they become "10" and "50".
		string vipCost = string.Empty + VIPGeneralLogic.ChainPullCount;
		
		if(_scanior == LOW_MACHINE_TYPE)		
		{
		
			despText = LocalizationGeneralLogicData.GetText(LOW_CHAIN_CONFIRM_TEXT_ID);			
		
			machineCost = string.Empty + PriceData.GetLowEggPrice()*VIPGeneralLogic.ChainPullCount;
		}
		else if(_scanior == MID_MACHINE_TYPE)
		{
			despText = LocalizationGeneralLogicData.GetText(CHAIN_CONFIRM_TEXT_ID);				
		
			machineCost = string.Empty + PriceData.GetMidEggPrice()*VIPGeneralLogic.ChainPullCount;									
		}								
		else if(_scanior == HIGH_MACHINE_TYPE)								
		{					
			despText = LocalizationGeneralLogicData.GetText(CHAIN_CONFIRM_TEXT_ID);						
		
			machineCost = string.Empty + PriceData.GetHighEggPrice()*VIPGeneralLogic.ChainPullCount;														
		}										
		else if(_scanior == VIP_MACHINE_TYPE)								
		{						
			despText = LocalizationGeneralLogicData.GetText(CHAIN_CONFIRM_TEXT_ID);						
		
			machineCost = string.Empty + PriceData.GetVipEggPrice()*VIPGeneralLogic.ChainPullCount;	
		}										
		else			
		{								
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);		
		}										
		
		// Plain string.Replace, so every "#1" and "#2" is replaced; despText is non-null here
		// because unknown types threw above.
		string despTextReplaced = despText.Replace("#1", machineCost).Replace("#2", vipCost);
		
		UnityEngine.Object dialogObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog"));
				// The new dialog is found again by tag rather than through the instantiated
				// object, which assumes it is the only object with that tag.
				MonoGeneralDoubleButtonDialog monoGeneralDoubleButtonDialog = (MonoGeneralDoubleButtonDialog)GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog));		
		// Only the confirm button gets a callback (DoPullEggMachineChain); the other button's
		// callback is null.
		monoGeneralDoubleButtonDialog.Init(LocalizationGeneralLogicData.GetText(CHAIN_TEXT_ID), despTextReplaced, null, null, LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10040), LocalizationGeneralLogicData.GetText(CommonMenuUIData.TextId10006), null, new ButtonCallback(DoPullEggMachineChain));
		
		
		// Forces the confirmation dialog to z = 0 and keeps its x and y.
		Vector3 dialogPosition = GameObject.FindWithTag("GeneralDoubleButtonDialog").transform.position;
		dialogPosition.z = 0;
		GameObject.FindWithTag("GeneralDoubleButtonDialog").transform.position = dialogPosition;		
		
		}	
	}	

	/// <summary>
	/// Runs on confirmation: it closes the machine page manager, then sends the chain-pull packet
	/// with the same type mapping as PullEggMachine and records the soft coin balance the same way.
	/// </summary>
	public virtual void DoPullEggMachineChain()
	{
		GameObject gameObject = GameObject.FindWithTag("MachinePageManager");
		
		if(gameObject)
		{
			MonoMachinePageManager monoMachinePageManager =(MonoMachinePageManager)gameObject.GetComponent(typeof(MonoMachinePageManager));
		
			if(monoMachinePageManager)
			{
				monoMachinePageManager.Destroy();
			}
		}			
		
		int machineType;
		
		machineType = 0;					
		
		if(_scanior == LOW_MACHINE_TYPE)
		{
			machineType = 1;
		}
		else if(_scanior == MID_MACHINE_TYPE)
		{
			machineType = 3;
		}
		else if(_scanior == HIGH_MACHINE_TYPE)								
		{						
			machineType = 2;				
		}										
		else if(_scanior == VIP_MACHINE_TYPE)								
		{						
			machineType = 4;			
		}
		
		else			
		{								
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);		
		}		
		
		// ChainPullCount is narrowed to one byte, so only values from 0 to 255 pass through
		// unchanged.
		UseEggMachineChainPacket recoveryRecordPacket = new UseEggMachineChainPacket((byte)machineType, (byte)VIPGeneralLogic.ChainPullCount);			
							
		MonoNetworkManagerV2 monoNetworkManagerV2 = MonoNetworkManagerV2.GetInstance();					
										
		bool okay = monoNetworkManagerV2.SendPack(recoveryRecordPacket);
		
		GameObject gameObject2 = GameObject.FindWithTag("PlayerProps");
				
		if(gameObject2)				
		{								
			MonoPlayerProps monoPlayerProps = (MonoPlayerProps)gameObject2.GetComponent(typeof(MonoPlayerProps));					
			
			monoPlayerProps.HoldSoftCoinForGacha(PlayerGeneralLogicV2.GetSoftCoins());			
		}	
	}
	
	/// <summary>
	/// Opens the store with the machine page as its origin; it is only used as the OK callback when
	/// the player is short of hard coins.
	/// </summary>
	public virtual void GotoStore()
	{
		BankGeneralLogicV2.OpenStore(MonoStoreItemBoxPageManager.FROM_MACHINE_PAGE);
	}

	public override void Destroy()
	{	
		// The web view is a separate root object, so it is destroyed here before the dialog
		// itself; the check covers the case where Update already destroyed it.
		if(_gachaWebView)
		{
			Destroy(_gachaWebView);
		}
		
		base.Destroy();
	}
}
