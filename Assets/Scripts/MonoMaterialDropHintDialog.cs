/*
 * Shows a dialog describing a material. Init fills the title and description text and places the
 * material's icon above them, and the single OK button closes the dialog.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoMaterialDropHintDialog : MonoDialogBase
{
	[NonSerialized]
	private static int OkButtonTextId = 10748;

	private GeneralDialogFunctionButton _okButton;

	public override void Awake()
	{
		_okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"), new CompilerGenerated.ButtonCallback(ConfirmCallBack));
		CommonMenuUIData.SetTextById(transform.Find("OkButton/DialogButtonText"), OkButtonTextId, CommonMenuUIData.ColorWhite, true);
		base.Awake();
	}

	public override void Start()
	{
		base.Start();
	}

	public virtual void Init(int materialID)
	{
		// Both tables are indexed by materialID − 3000, e.g. 3005 reads index 5; an entry of 0 or
		// less leaves that text unset.
		if (MaterialGeneralLogic.TitleTextIds[materialID - 3000] > 0)
		{
			CommonMenuUIData.SetTextById(transform.Find("TitleText"), MaterialGeneralLogic.TitleTextIds[materialID - 3000], CommonMenuUIData.ColorGrayMedium, true);
		}
		if (MaterialGeneralLogic.DescTextIds[materialID - 3000] > 0)
		{
			CommonMenuUIData.SetTextById(transform.Find("DespText"), MaterialGeneralLogic.DescTextIds[materialID - 3000], CommonMenuUIData.ColorGrayMedium, true);
		}
		EquipmentOnlyIconFrame equipmentOnlyIconFrame = new EquipmentOnlyIconFrame(null, materialID, 0.6f);
		equipmentOnlyIconFrame.GetTransform().parent = transform;
		equipmentOnlyIconFrame.GetTransform().localPosition = new Vector3(0f, 130f, -0.01f);
		equipmentOnlyIconFrame.RefreshIcon();
	}

	public virtual void ConfirmCallBack()
	{
		Destroy();
	}

	public override void Update()
	{
		base.Update();
		// The OK button takes input only while the dialog is active and no connection or error
		// dialog is open.
		if (!(GameObject.FindWithTag("ConnectionDialog") != null) && !(GameObject.FindWithTag("ErrorDialog") != null) && IsActive())
		{
			_okButton.ProcessInput();
		}
	}

	public override void Destroy()
	{
		base.Destroy();
	}
}
