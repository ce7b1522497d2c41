/*
 * Shows a dialog with title, description and solution texts and three buttons: buy, fuse and sell.
 * Each button closes the dialog and any machine page. Buy then opens the expand-pack page, while
 * fuse and sell switch to main menu tab 1 and to the power-up or sell menu. Button input is polled
 * in Update only while the dialog is active and no connection, error or exception dialog is
 * present.
 */
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Rect button that uses the child objects DialogButtonUp and DialogButtonDown as its two visuals,
/// has a fixed 130 by 70 size, and forwards a click to an ICallable with no arguments.
/// </summary>
public class EquipmentBoxFullDialogButton : SimpleRectButtonBase {

	private ICallable _callback;
      
	private static int DEFAULT_WIDTH = 130;
	private static int DEFAULT_HEIGHT = 70;
    public EquipmentBoxFullDialogButton(Transform parent, ICallable callback) : base(parent.Find("DialogButtonUp"), parent.Find("DialogButtonDown"), DEFAULT_WIDTH, DEFAULT_HEIGHT) {
    	_callback = callback;
	}

	public override void OnClick() {
		// With a null callback, a click does nothing.
		if (_callback != null)
			_callback.Call(new object[0]);
	}
	
	public override void PlayClickSound() {
		// The click sound plays only when an object tagged MainMenuTab exists, through that
		// object's UI audio manager.
		if (GameObject.FindWithTag("MainMenuTab"))
			((MonoMainMenuTab) GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
	}
}

public class MonoEquipmentBoxFullDialog : MonoDialogBase {
	private EquipmentBoxFullDialogButton _buyButton;
	private EquipmentBoxFullDialogButton _fuseButton;
	private EquipmentBoxFullDialogButton _sellButton;

	private static int TITLE_ID = 10056;
	private static int DESP_ID = 10057;
	private static int SOLUTION_ID = 10058;
	private static int BUY_BTN_ID = 10059;
	private static int FUSE_BTN_ID = 10060;

    public override void Awake() {
		CommonMenuUIData.SetTextById(transform.Find("TitleText"), TITLE_ID, CommonMenuUIData.ColorGrayMedium, true);	
		CommonMenuUIData.SetTextById(transform.Find("DespText"), DESP_ID, CommonMenuUIData.ColorGrayMedium, true);	
		CommonMenuUIData.SetTextById(transform.Find("SolutionText"), SOLUTION_ID, CommonMenuUIData.ColorGrayMedium, true);
		
		// Each button is built on its own child transform, and its label is set through the child
		// DialogButtonText.
		_buyButton = new EquipmentBoxFullDialogButton(transform.Find("BuyButton"), new CompilerGenerated.ButtonCallback(BuyCallBack));
		CommonMenuUIData.SetTextById(transform.Find("BuyButton/DialogButtonText"), BUY_BTN_ID, CommonMenuUIData.ColorWhite, true);

		_fuseButton = new EquipmentBoxFullDialogButton(transform.Find("FuseButton"), new CompilerGenerated.ButtonCallback(FuseCallBack));
		CommonMenuUIData.SetTextById(transform.Find("FuseButton/DialogButtonText"), FUSE_BTN_ID, CommonMenuUIData.ColorWhite, true);

		_sellButton = new EquipmentBoxFullDialogButton(transform.Find("SellButton"), new CompilerGenerated.ButtonCallback(SellCallBack));
		CommonMenuUIData.SetTextById(transform.Find("SellButton/DialogButtonText"), CommonMenuUIData.TextId10036, CommonMenuUIData.ColorWhite, true);

		base.Awake();
    }

	public override void Start() {
		base.Start();
	}

	public override void Update() {
		base.Update();

		// Input is ignored while any connection, error or exception dialog exists, so those take
		// precedence over this one.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null)
			return;
		
		if (IsActive()) {
			_buyButton.ProcessInput();
			_fuseButton.ProcessInput();
			_sellButton.ProcessInput();
		}
	}

	/// <summary>
	/// Closes this dialog and the machine page, then creates the expand-pack page manager only if
	/// none exists yet.
	/// </summary>
	public virtual void BuyCallBack() {

		Destroy();

		if (GameObject.FindWithTag("MachinePageManager")) {
			((MonoMachinePageManager) GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager))).Destroy();
		}
		
		if (GameObject.Find("ExpandPackPageManager") == null)
		{
			((GameObject)MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/ExpandPackPageManager"))).name = "ExpandPackPageManager";

			// A level detail page present means the map flow, otherwise the machine flow. This
			// value decides where the expand page's back and store actions return.
			int sc = GameObject.FindWithTag("LevelDetailPageManager") ?  MonoExpandPackPageManager.FROM_MAP_PAGE : MonoExpandPackPageManager.FROM_MACHINE_PAGE;
			((MonoExpandPackPageManager) GameObject.Find("ExpandPackPageManager").GetComponent(typeof(MonoExpandPackPageManager))).Init(sc);
		}
	}

	/// <summary>
	/// Same closing steps as buy, then switches to tab 1 and the equipment power-up menu when those
	/// managers exist.
	/// </summary>
	public virtual void FuseCallBack() {

		Destroy();

		if (GameObject.FindWithTag("MachinePageManager")) {
			((MonoMachinePageManager) GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager))).Destroy();
		}

		if (GameObject.FindWithTag("MainMenuTab")) {
			((MonoMainMenuTab) GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).ChangeActiveTab(1);
		}

		if (GameObject.Find("EquipmentTopBtnManager")) {
			((MonoEquipmentTopButtonManager) GameObject.Find("EquipmentTopBtnManager").GetComponent(typeof(MonoEquipmentTopButtonManager))).ChangeToPowerUpMenu();
		}
	}

	/// <summary>
	/// Same as fuse, except that it ends on the equipment sell menu.
	/// </summary>
	public virtual void SellCallBack() {
		Destroy();
		
		if (GameObject.FindWithTag("MachinePageManager")) {
			((MonoMachinePageManager) GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager))).Destroy();
		}
		
		if (GameObject.FindWithTag("MainMenuTab")) {
			((MonoMainMenuTab) GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).ChangeActiveTab(1);
		}
		
		if (GameObject.Find("EquipmentTopBtnManager")) {
			((MonoEquipmentTopButtonManager) GameObject.Find("EquipmentTopBtnManager").GetComponent(typeof(MonoEquipmentTopButtonManager))).ChangeToSellMenu();
		}
	}

	public override void Destroy() {
		base.Destroy();
	}
}
