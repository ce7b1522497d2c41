/*
 * Builds the equipment menu's strip of top buttons and keeps it current. Awake makes sure the
 * tagged scroller exists, and Start fills it with seven buttons whose callbacks are this class's
 * Change methods, then replaces the chat button. Update refreshes the Box attention badge and the
 * power-up event header unless a blocking dialog is open. Each Change method calls Destroy, which
 * removes the scroller, the chat button and this manager, then creates the target page by name
 * only if it is absent and initializes it with a mode constant.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoEquipmentTopButtonManager : MonoBehaviour
{
	/// <summary>
	/// Text ids handed to each TopButton as its label.
	/// </summary>
	[NonSerialized]
	public static int EDIT_TEAM_TEXT_ID = 10007;

	[NonSerialized]
	public static int POWER_UP_TEXT_ID = 10008;

	[NonSerialized]
	public static int EVO_UP_TEXT_ID = 10009;

	[NonSerialized]
	public static int SELL_EQUIP_TEXT_ID = 10010;

	[NonSerialized]
	public static int EQUIP_BOX_TEXT_ID = 10011;

	[NonSerialized]
	public static int EXPAND_PACK_TEXT_ID = 12134;

	[NonSerialized]
	public static int STORE_TEXT_ID = 10047;

	/// <summary>
	/// Static so Update can reach the power-up button after Start creates it; Update relies on
	/// Start having found the scroller and set this field.
	/// </summary>
	[NonSerialized]
	private static TopButton _powerUpButton;

	public virtual void Awake()
	{
		// Creating the scroller here, before Start, lets Start find it by tag; an existing
		// scroller is reused rather than duplicated.
		if (GameObject.FindWithTag("EquipmentTopButtonScroller") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/EquipmentTopBtnScroller")).name = "EquipmentTopBtnScroller";
		}
	}

	public virtual void Start()
	{
		if ((bool)GameObject.FindWithTag("EquipmentTopButtonScroller"))
		{
			MonoTopButtonScroller monoTopButtonScroller = (MonoTopButtonScroller)GameObject.FindWithTag("EquipmentTopButtonScroller").GetComponent(typeof(MonoTopButtonScroller));
			monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToEditTeamMenu), "MenusV2/Equipment/TopIcons/EditTeam", EDIT_TEAM_TEXT_ID, "EditTeam", TopButton.FlashRepeatCount));
			_powerUpButton = new TopButton(new CompilerGenerated.ButtonCallback(ChangeToPowerUpMenu), "MenusV2/Equipment/TopIcons/Power", POWER_UP_TEXT_ID, "Power-Up", TopButton.FlashRepeatCount);
			monoTopButtonScroller.AddTopButton(_powerUpButton);
			monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToEvoUpMenu), "MenusV2/Equipment/TopIcons/Evo", EVO_UP_TEXT_ID, "Evo", TopButton.FlashRepeatCount));
			monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToSellMenu), "MenusV2/Equipment/TopIcons/Sell", SELL_EQUIP_TEXT_ID, "Sell", TopButton.FlashRepeatCount));
			monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToBoxMenu), "MenusV2/Equipment/TopIcons/Box", EQUIP_BOX_TEXT_ID, "Box", TopButton.FlashRepeatCount));
			monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToExpandPackMenu), "MenusV2/Equipment/TopIcons/ExpandPack", EXPAND_PACK_TEXT_ID, "ExpandPack", TopButton.FlashRepeatCount));
			monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToStore), "MenusV2/Machine/TopIcons/Store", STORE_TEXT_ID, "Store", TopButton.FlashRepeatCount));
		}
		// An existing chat button is removed first, and a new one is created only when chat is
		// enabled.
		if (GameObject.FindWithTag("ChatButton") != null)
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("ChatButton"));
		}
		if (SPGeneralLogic.IsChatEnabled())
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ChatButton"));
		}
	}

	public virtual void Update()
	{
		// Update does nothing while a connection, error, exception alert or single-button dialog
		// is open.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null)
		{
			return;
		}
		GameObject gameObject = GameObject.FindWithTag("EquipmentTopButtonScroller");
		if ((bool)gameObject)
		{
			// The flagged count drives the badge on the Box button: 0 hides it by zero scale, 1 to
			// 9 show the digit (e.g. 3 shows "3"), and 10 or more show "N". The blue background is
			// hidden and the normal one shown.
			int num = EquipmentGeneralLogic.CountFlagged();
			if (num > 0)
			{
				gameObject.transform.Find("Box/AttentionMark").localScale = Vector3.one;
				gameObject.transform.Find("Box/AttentionMark/AttentionBGBlue").localScale = Vector3.zero;
				gameObject.transform.Find("Box/AttentionMark/AttentionBG").localScale = Vector3.one;
				CommonMenuUIData.SetTextWithFont(gameObject.transform.Find("Box/AttentionMark/AttentionText"), (num >= 10) ? "N" : RuntimeServices.op_Addition(string.Empty, num), CommonMenuUIData.ColorGrayMedium, false);
			}
			else
			{
				gameObject.transform.Find("Box/AttentionMark").localScale = Vector3.zero;
			}
		}
		// Header text is shown or hidden only when the event state changes, so ShowHeaderText is
		// not called again every frame while the text is already up.
		if (PowerUpEventGeneralLogic.IsEventActive())
		{
			if (!_powerUpButton.IsHeaderTextShown())
			{
				_powerUpButton.ShowHeaderText(PowerUpEventGeneralLogic.GetEventText());
			}
		}
		else if (_powerUpButton.IsHeaderTextShown())
		{
			_powerUpButton.HideHeaderText();
		}
	}

	public virtual void ChangeToSellMenu()
	{
		// Object.Destroy takes effect at the end of the frame, so the rest of this method still
		// runs after Destroy; the name check keeps a second page from being created.
		Destroy();
		if (GameObject.Find("EquipmentBoxPageManager") == null)
		{
			// Naming the clone right away lets GameObject.Find locate it on the next lines; the
			// sell list is cleared before Init with the sell mode.
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager)GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).ClearSellList();
			((MonoEquipmentBoxPageManager)GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_SELL);
		}
	}

	public virtual void ChangeToEditTeamMenu()
	{
		Destroy();
		if (GameObject.Find("EquipmentEditTeamPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager")).name = "EquipmentEditTeamPageManager";
			((MonoEquipmentEditTeamPageManager)GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_TOP_TO_EDIT_TEAM);
		}
	}

	/// <summary>
	/// The evolution, power-up and box views share one page prefab and differ only in the mode
	/// passed to Init.
	/// </summary>
	public virtual void ChangeToEvoUpMenu()
	{
		Destroy();
		if (GameObject.Find("EquipmentBoxPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager)GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_EVO_UP);
		}
	}

	public virtual void ChangeToPowerUpMenu()
	{
		Destroy();
		if (GameObject.Find("EquipmentBoxPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager)GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_POWER_UP);
		}
	}

	public virtual void ChangeToBoxMenu()
	{
		Destroy();
		if (GameObject.Find("EquipmentBoxPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager)GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.DIRECTLY_VIEW_BOX);
		}
	}

	public virtual void ChangeToExpandPackMenu()
	{
		Destroy();
		if (GameObject.Find("ExpandPackPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/ExpandPackPageManager")).name = "ExpandPackPageManager";
			((MonoExpandPackPageManager)GameObject.Find("ExpandPackPageManager").GetComponent(typeof(MonoExpandPackPageManager))).Init(MonoExpandPackPageManager.FROM_EQUIPMENT_PAGE);
		}
	}

	public virtual void ChangeToStore()
	{
		// The store opens in every case, but this menu is torn down only when the account manager
		// reports support.
		if (TheBaseAccountManager.GetInstance().IsSupported())
		{
			Destroy();
		}
		BankGeneralLogicV2.OpenStore(MonoStoreItemBoxPageManager.FROM_EQUIPMENT_PAGE);
	}

	/// <summary>
	/// Shared teardown for every Change method; the scroller and chat button are looked up by tag,
	/// so any tagged instance found is removed, not only ones this class made.
	/// </summary>
	public virtual void Destroy()
	{
		if (GameObject.FindWithTag("EquipmentTopButtonScroller") != null)
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("EquipmentTopButtonScroller"));
		}
		if (GameObject.FindWithTag("ChatButton") != null)
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("ChatButton"));
		}
		UnityEngine.Object.Destroy(gameObject);
	}
}
