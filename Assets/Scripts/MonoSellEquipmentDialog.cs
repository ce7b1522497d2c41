/*
 * Runs the confirm dialog for selling a set of equipment. Awake labels the dialog and wires the OK
 * and cancel buttons to ConfirmSellCallBack and CancelSellCallBack; Init must then get the
 * equipment ids to show the total price and choose a warning. Update feeds input to both buttons
 * only while the dialog is active and no connection, error or exception dialog exists. Confirming
 * closes the dialog, sends the sell request for the stored ids and has the equipment box page
 * clear its sell list and refresh.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class MonoSellEquipmentDialog : MonoDialogBase {
	
	static private int _titleStrID = 10010;
	static private int _warningStrID_0 = 10038;
	static private int _warningStrID_1 = 10623;
	static private int _warningStrID_2 = 10626;
	static private int _despStrID = 10037;
	static private int _priceStrID = 10039;
	static private int _okButtonStrID = 10005;
	static private int _cancelButtonStrID = 10005;
	
	/// <summary>
	/// Set by Init and sent by ConfirmSellCallBack, so Init must run before a confirm.
	/// </summary>
	private System.Collections.Generic.List<int> _equipmentIDs;
	
	private GeneralDialogFunctionButton _okButton;
	private GeneralDialogFunctionButton _cancelButton;
	
	public override void Awake(){
		
		CommonMenuUIData.SetTextById(transform.Find("TitleText"),
													 _titleStrID,
													 CommonMenuUIData.ColorGrayMedium,
													 true
												   );
		
		CommonMenuUIData.SetTextById(transform.Find("DespText"),
													 _despStrID,
													 CommonMenuUIData.ColorGrayMedium,
													 true
												   );
	
		_okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"),
													new CompilerGenerated.ButtonCallback(ConfirmSellCallBack));
		CommonMenuUIData.SetTextById(transform.Find("OkButton/DialogButtonText"),
													 CommonMenuUIData.TextId10006,
													 CommonMenuUIData.ColorWhite,
													 true
												   );
	
		_cancelButton = new GeneralDialogFunctionButton(transform.Find("CancelButton"),
														new CompilerGenerated.ButtonCallback(CancelSellCallBack));
		CommonMenuUIData.SetTextById(transform.Find("CancelButton/DialogButtonText"),
													 CommonMenuUIData.TextId10040,
													 CommonMenuUIData.ColorWhite,
													 true
												   );

		base.Awake();
	}
	
	public override void Start(){
		base.Start();
	}
		
	/// <summary>
	/// Ids that EquipmentGeneralLogic cannot find add nothing to the price and raise no warning; a
	/// null list becomes an empty one, which shows price 0 and hides the warning.
	/// </summary>
	public virtual void Init(System.Collections.Generic.List<int> equipmentIDs){
		
		if(equipmentIDs == null){
			equipmentIDs = new System.Collections.Generic.List<int>();
		}
		
		_equipmentIDs = equipmentIDs;
		
		var price = 0;
		var hasEnhancedMoreThanFourStars = false;
		var hasCoatingEquipment = false;
		for(var i=0; i<equipmentIDs.Count; i++){
			var meta = EquipmentGeneralLogic.FindById(equipmentIDs[i]);
			if(meta!=null){
				price += meta.GetSellPrice();
				// One item is enough to set each flag: a GetStatFour() of 3 or more sets the
				// first, a GetStar() above 0 sets the second.
				if(meta.GetStatFour()>=3)
					hasEnhancedMoreThanFourStars = true;
				if(meta.GetStar()>0)
					hasCoatingEquipment = true;
			}
		}
				
		CommonMenuUIData.SetTextWithFont(transform.Find("PriceText"),
													 LocalizationGeneralLogicData.GetText(_priceStrID)+" "+price,
													 CommonMenuUIData.ColorGrayMedium,
													 true
												   );
		
		// Both flags choose _warningStrID_2, one alone chooses _warningStrID_0 or _warningStrID_1,
		// none hides the line. Example: one item with GetStatFour() 3 and another with GetStar() 1
		// set both flags and show _warningStrID_2.
		if(hasEnhancedMoreThanFourStars==true && hasCoatingEquipment==true){
			CommonMenuUIData.SetTextById(transform.Find("WarningText"),
													 _warningStrID_2,
													 CommonMenuUIData.ColorOrange,
													 true
												   );
		}
		else if(hasEnhancedMoreThanFourStars==true){
			CommonMenuUIData.SetTextById(transform.Find("WarningText"),
													 _warningStrID_0,
													 CommonMenuUIData.ColorOrange,
													 true
												   );
		}		
		else if(hasCoatingEquipment==true){
			CommonMenuUIData.SetTextById(transform.Find("WarningText"),
													 _warningStrID_1,
													 CommonMenuUIData.ColorOrange,
													 true
												   );
		}		
		else
			transform.Find("WarningText").localScale = Vector3.zero;
	}
	
	/// <summary>
	/// The dialog is destroyed first, then the request goes out with the ids stored by Init, then
	/// the page manager found by the EquipmentBoxPageManager tag clears its sell list and
	/// refreshes; that tagged object must exist for the casts to work.
	/// </summary>
	public virtual void ConfirmSellCallBack(){
		
		Destroy();
		
		RequestStatusManager.SendSellItems(_equipmentIDs);
		
		((MonoEquipmentBoxPageManager)GameObject.FindWithTag("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).ClearSellList();
		((MonoEquipmentBoxPageManager)GameObject.FindWithTag("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).RefreshForSell();
	}
	
	public virtual void CancelSellCallBack(){
		Destroy();
	}
	
	public override void Update(){
		base.Update();
		
		//ErrorDialog Alert active, current dialog no use.
		if(GameObject.FindWithTag("ConnectionDialog")!=null ||
		   GameObject.FindWithTag("ErrorDialog")!=null ||
		   GameObject.FindWithTag("ExceptionAlertDialog")!=null)
			return;		   
		
		
		// While the dialog is inactive, neither button gets input.
		if(IsActive()){
			_okButton.ProcessInput();
			_cancelButton.ProcessInput();
		}
		
	}
	
	public override void Destroy(){
		base.Destroy();
	}
	
}
