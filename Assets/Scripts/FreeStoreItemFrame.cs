/*
 * Builds the store frame for the free hard-coin entry from a prefab and blanks its description,
 * price and hint by scaling them to zero. The constructor wires the buy button to
 * ShowHardCoinDialog, adds the icon for slot 2 and then runs ProcessInput, which passes input on
 * to that button. Press, release and click handling are empty, so the buy button is the only part
 * that reacts to input.
 */
using System;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class FreeStoreItemFrame : StoreItemFrame
{
	public FreeStoreItemFrame()
	{
		base._buyButton = null;
		base._frameView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/StoreItemFrameButton")) as GameObject;
		CommonMenuUIData.SetTextById(base._frameView.transform.Find("NameText"), freeHardCoin_nameTextID, CommonMenuUIData.ColorGrayMedium, true);
		base._frameView.transform.Find("DespText").localScale = Vector3.zero;
		base._frameView.transform.Find("PriceText").localScale = Vector3.zero;
		base._frameView.transform.Find("HintText").localScale = Vector3.zero;
		base._buyButton = new GeneralShortFunctionButton(base._frameView.transform.Find("BuyButton"), new ButtonCallback(this.ShowHardCoinDialog));
		CommonMenuUIData.SetTextById(base._frameView.transform.Find("BuyButton/ButtonText"), freeHardCoin_okTextID, CommonMenuUIData.ColorWhite, true);
		ShowStoreIcon(freeHardCoinIndex);
		ProcessInput();
	}

	[NonSerialized]
	private static string freeHardCoinID = "FREE_HARD_COIN";

	[NonSerialized]
	private static int freeHardCoin_okTextID = 10197;

	[NonSerialized]
	private static int freeHardCoin_nameTextID = 10196;

	[NonSerialized]
	private static int freeHardCoinIndex = 2;

	protected override void ShowStoreIcon(int index)
	{
		// The index is zero-padded to two digits, so 2 becomes "02" and the asset loaded is
		// StoreICon02.
		string str = index + string.Empty;
		while (str.Length < 2)
		{
			str = "0" + str;
		}
		str = "StoreICon" + str;
		GameObject gameObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/StoreICons/" + str)) as GameObject;
		Transform transform = gameObject.transform;
		// The world position is set before parenting, and assigning parent keeps the world
		// position, so the icon stays 338 units left of the frame's origin.
		transform.position = base._frameView.transform.position + new Vector3(-338f, 1f, 1f);
		transform.parent = base._frameView.transform;
	}

	public override void OnClick()
	{
	}

	public override void OnRelease()
	{
	}

	public override void ProcessInput()
	{
		base.ProcessInput();
		if (!object.ReferenceEquals(base._buyButton, null))
		{
			base._buyButton.ProcessInput();
		}
	}

	public override void DestroyFrame()
	{
		UnityEngine.Object.Destroy(base._frameView);
	}

	public override string GetName()
	{
		return freeHardCoinID;
	}

	public override Transform GetTransform()
	{
		return base._frameView.transform;
	}

	public override int GetId()
	{
		return StoreItemFrame.IconSlotId;
	}

	protected override void ShowPressedVisual()
	{
	}

	protected override void ShowReleasedVisual()
	{
	}

	public override void HideBackground()
	{
		base._frameView.transform.Find("BG").localScale = Vector3.zero;
	}

	public virtual void ShowHardCoinDialog()
	{
		// The guard looks up by tag while the new copy is only given a name, so a repeated tap
		// adds no second dialog only if the prefab itself carries that tag.
		if (UnityEngine.GameObject.FindWithTag("FreeHardCoinDialog") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/FreeHardCoinDialog") as GameObject).name = "FreeHardCoinDialog";
		}
	}
}
