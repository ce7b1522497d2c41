/*
 * Shows an emblem card with the emblem's title text, the player's name, level and community, and a
 * player icon. Init looks up the emblem and picks a two-button layout for box change mode or a
 * one-button layout for the level, task and world boss modes; any other mode throws. Both button
 * callbacks destroy the card first, then act on the mode stored by Init. In level detail mode, the
 * level context comes from SetLevel. The shared GeneralFG object is shown in Start and hidden in
 * Destroy, and icon atlases are cached in FriendFrame.MaterialCache, which other screens share.
 */
using UnityEngine;
using System;
using CompilerGenerated;


[Serializable]
public class MonoViewEmblemDetailDialog : MonoBehaviour {
	
	[NonSerialized]
	static int		BUTTON_1_TEXT_ID = 10012;
	[NonSerialized]
	static int		BUTTON_2_TEXT_ID = 10879;
	[NonSerialized]
	static int		BUTTON_3_TEXT_ID = 10024;
	[NonSerialized]
	static int		SOCIETY_TEXT_ID = 10571;
	[NonSerialized]
	static int		HINT_TITLE_TEXT_ID = 10470;
	[NonSerialized]
	static int		ALREADY_EQUIPED_CONTENT_TEXT_ID = 10881;
	[NonSerialized]
	static int		COMFIRM_CHANGE_EMBLEM_CONTENT_TEXT_ID = 10748;
	
	
	/// <summary>
	/// Mode values accepted by Init; MonoEmblemBoxPageManager opens the card with
	/// FROM_BOX_FOR_CHANGE, and modes 2 to 5 share one layout but differ in what Button1 rebuilds.
	/// </summary>
	[NonSerialized]
	public static int		FROM_BOX_FOR_CHANGE = 1;
	[NonSerialized]
	public static int		FROM_LEVEL_DETAIL = 2;
	[NonSerialized]
	public static int		FROM_LEVEL_END = 3;
	/// <summary>
	/// A world position, not a local one: SetIcon places the icon here before parenting it, and
	/// assigning transform.parent keeps the world position.
	/// </summary>
	[NonSerialized]
	static Vector3 friendFramePosition = new Vector3(-80, 60, 48.4f);
	[NonSerialized]
	static Vector2 friendIconPosition = new Vector2(10, 10);
	[NonSerialized]
	public static int		FROM_TASK_BOX = 4;
	[NonSerialized]
	public static int		FROM_WORLD_BOSS_EXCHANGE_BOX = 5;
	/// <summary>
	/// Set once in Init and read again in both button callbacks, which also throw on a value
	/// outside 1 to 5.
	/// </summary>
	private int _scanior;
	/// <summary>
	/// Created by SetIcon; Destroy removes it explicitly.
	/// </summary>
	private GameObject _friendIconView;
	
	private GeneralShortFunctionButton _Button1;
	/// <summary>
	/// Stays null outside change mode, so its callback can only fire in FROM_BOX_FOR_CHANGE.
	/// </summary>
	private GeneralShortFunctionButton _Button2;
	
	private int _emblemMID;
	private EmblemItem _emblemBase;
	
	/// <summary>
	/// Filled only by SetLevel, and read only in the FROM_LEVEL_DETAIL branch of Button1CallBack.
	/// </summary>
	private LevelMetaDataV2 _level;
	private int _levelMode;
	private bool _useStaminaSaved;
	
	public virtual void Awake ()
	{
	}
	
	public virtual void Init (int emblemMID, int scanior)
	{
		_emblemMID = emblemMID;
		// An emblem the player does not own still gets a card, built from its id alone.
		_emblemBase = EmblemGeneralLogic.FindItemById(emblemMID);
		
		if(_emblemBase == null)
			_emblemBase = new EmblemItem(emblemMID);
		
		// The mode is stored before branching. An unknown mode still leaves _emblemMID and
		// _emblemBase set when the exception is thrown.
		_scanior = scanior;
		
		if (_scanior == FROM_BOX_FOR_CHANGE)
			Init_FromBoxForChange();
		else if (_scanior == FROM_LEVEL_DETAIL ||
			_scanior == FROM_LEVEL_END ||
			_scanior == FROM_TASK_BOX ||
			_scanior == FROM_WORLD_BOSS_EXCHANGE_BOX)
			Init_FromBoxForLevelDetailAndEnd();
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	void Init_FromBoxForChange ()
	{
		// Runs only in change mode, on the emblem being viewed.
		EmblemGeneralLogic.DisableItem(_emblemBase);
		
		// In this mode Button1 only closes the card, because the FROM_BOX_FOR_CHANGE branch of
		// Button1CallBack is empty; Button2 tries the equip.
		_Button1 = new GeneralShortFunctionButton(transform.Find("Button1"), new ButtonCallback(Button1CallBack));
		CommonMenuUIData.SetTextById(transform.Find("Button1/ButtonText"), BUTTON_1_TEXT_ID,
				CommonMenuUIData.ColorWhite, true);
		
		_Button2 = new GeneralShortFunctionButton(transform.Find("Button2"), new ButtonCallback(Button2CallBack));
		CommonMenuUIData.SetTextById(transform.Find("Button2/ButtonText"), BUTTON_2_TEXT_ID,
				CommonMenuUIData.ColorWhite, true);
				
		float deltaY;
		// With an empty title the name and community lines move up 40 units to fill the gap.
		if (_emblemBase.GetModelGameObj(VIPGeneralLogic.GetPlayerVipLevel()).Length > 0)
			deltaY = 0;
		else
			deltaY = 40;
		
		// World-space shift: with an empty title, a NameText at y 100 ends at y 140, and
		// SocietyText moves by the same 40.
		float nameTextPositionY = transform.Find("NameText").position.y + deltaY;
		Vector3 nameTextPosition = transform.Find("NameText").position;
		nameTextPosition.y =  nameTextPositionY;
		transform.Find("NameText").position = nameTextPosition;
				
		float societyTextPositionY = transform.Find("SocietyText").position.y + deltaY;
		Vector3 societyTextPosition = transform.Find("SocietyText").position;
		societyTextPosition.y =  societyTextPositionY;
		transform.Find("SocietyText").position = societyTextPosition;
		
		// The string that decided deltaY is the one shown, so an empty title always comes with the
		// upward shift.
		CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"),
				_emblemBase.GetModelGameObj(VIPGeneralLogic.GetPlayerVipLevel()),
				CommonMenuUIData.ColorOrange, true);
		
		CommonMenuUIData.SetTextWithFont(transform.Find("NameText"),
									PlayerGeneralLogicV2.GetDisplayName(),
									CommonMenuUIData.ColorWhite, true);
		
		CommonMenuUIData.SetTextWithFont(transform.Find("LevelText"),
		                          LocalizationGeneralLogicData.GetText(BUTTON_3_TEXT_ID) + PlayerGeneralLogicV2.GetExpLevel(),
		                          CommonMenuUIData.ColorWhite, true);
		
		// With no community, the society line is hidden by zero scale, although it was still
		// shifted above.
		if(CommunityGeneralLogic.HasCommunity())
			CommonMenuUIData.SetTextWithFont(transform.Find("SocietyText"),
				LocalizationGeneralLogicData.GetText(SOCIETY_TEXT_ID) + ": "
				+ ((CommunityEditItem)CommunityGeneralLogic.GetCommunity()).GetName(),
				CommonMenuUIData.ColorSkyBlue, true);
		
		else
			transform.Find("SocietyText").localScale = Vector3.zero;
		
		
		// The player's global level index serves as the icon id, so the card shows the player's
		// own icon, not one tied to the emblem.
		SetIcon(PlayerGeneralLogicV2.GetGlobalLevelIndex());
	}
	
	void Init_FromBoxForLevelDetailAndEnd ()
	{
			// Single button mode: Button1 is centred at x 0 and Button2 is hidden and set to null,
			// so Update never polls it.
			_Button1 = new GeneralShortFunctionButton(transform.Find("Button1"), new ButtonCallback(Button1CallBack));
			CommonMenuUIData.SetTextById(transform.Find("Button1/ButtonText"), BUTTON_1_TEXT_ID,
				CommonMenuUIData.ColorWhite, true);
			
			Vector3 button1Position = transform.Find("Button1").localPosition;
			button1Position.x = 0;
			transform.Find("Button1").localPosition = button1Position;
		
		_Button2 = null;
		transform.Find("Button2").localScale = Vector3.zero;	
				
		// Uses the same title-length rule as change mode, so both layouts line up the same way.
		float deltaY;
		if (_emblemBase.GetModelGameObj(VIPGeneralLogic.GetPlayerVipLevel()).Length > 0)
			deltaY = 0;
		else
			deltaY = 40;
		
		float nameTextPositionY = transform.Find("NameText").position.y + deltaY;
		Vector3 nameTextPosition = transform.Find("NameText").position;
		nameTextPosition.y =  nameTextPositionY;
		transform.Find("NameText").position = nameTextPosition;
				
		float societyTextPositionY = transform.Find("SocietyText").position.y + deltaY;
		Vector3 societyTextPosition = transform.Find("SocietyText").position;
		societyTextPosition.y =  societyTextPositionY;
		transform.Find("SocietyText").position = societyTextPosition;
		
		CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"),
				_emblemBase.GetModelGameObj(VIPGeneralLogic.GetPlayerVipLevel()),
				CommonMenuUIData.ColorOrange, true);
		
		CommonMenuUIData.SetTextWithFont(transform.Find("NameText"),
									PlayerGeneralLogicV2.GetDisplayName(),
									CommonMenuUIData.ColorWhite, true);
		
		CommonMenuUIData.SetTextWithFont(transform.Find("LevelText"),
		                          LocalizationGeneralLogicData.GetText(BUTTON_3_TEXT_ID) + PlayerGeneralLogicV2.GetExpLevel(),
		                          CommonMenuUIData.ColorWhite, true);
	
		if(CommunityGeneralLogic.HasCommunity())
			CommonMenuUIData.SetTextWithFont(transform.Find("SocietyText"),
				LocalizationGeneralLogicData.GetText(SOCIETY_TEXT_ID) + ": "
				+ ((CommunityEditItem)CommunityGeneralLogic.GetCommunity()).GetName(),
				CommonMenuUIData.ColorSkyBlue, true);
		
		else
			transform.Find("SocietyText").localScale = Vector3.zero;
		
		
		SetIcon(PlayerGeneralLogicV2.GetGlobalLevelIndex());
	}
	
	/// <summary>
	/// Takes a 1-based icon id. Writing IconsPerSheet as N, ids 1 to N give group 0 and keep the
	/// prefab's own material, while id N+5 gives group 1 and is rebased to local id 5 on that
	/// sheet.
	/// </summary>
	public virtual void SetIcon(int iconID){
		
		// The icon is a separate object under the card; Destroy removes it on its own.
		_friendIconView = (GameObject) Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendIcon")
				                                   as GameObject);
		
		// The position is set before the parent, so the icon keeps friendFramePosition in world
		// space under the card.
		_friendIconView.transform.position = friendFramePosition;
		_friendIconView.transform.parent = transform;
		
		
		//change to correct material for diff icon group
		
		int iconGroup = ((iconID-1)/ CostumeGeneralLogicV2.IconsPerSheet);
		
		if( iconGroup > 0 )
		{
			// Each extra sheet's material is loaded at most once and then reused from the shared
			// cache for later cards and friend frames.
			if(!FriendFrame.MaterialCache.ContainsKey(iconGroup))
				FriendFrame.MaterialCache.Add(iconGroup,
					AssetBundleDataV2.LoadAsset("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons" + iconGroup)
						as Material);
	           _friendIconView.transform.Find("Icon").renderer.material
	           		= FriendFrame.MaterialCache[iconGroup];
			 
			 // Turns the global id into a position within the chosen sheet, which GetFriendIconUvs
			 // expects.
			 iconID -= (iconGroup * CostumeGeneralLogicV2.IconsPerSheet);
		}
		// Texture size is read after the material swap, so the UVs match the atlas in use.
		int iconTextureWidth = _friendIconView.transform.Find("Icon").renderer.material.mainTexture.width;
		int iconTextureHeight = _friendIconView.transform.Find("Icon").renderer.material.mainTexture.height;
		

		((MeshFilter)_friendIconView.transform.Find("Icon")
			.GetComponent(typeof(MeshFilter))).mesh.uv
			= FriendGeneralLogicDataV2.GetFriendIconUvs(iconID, iconTextureWidth, iconTextureHeight);
		
	}

		
	
	public virtual void Start ()
	{
		// Shows the shared foreground while the card is open; Destroy hides it again.
		GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
	}
	
	public virtual void Update ()
	{
		// Input is ignored while another dialog is up or while IsNetworkBusy returns true.
		if(GameObject.FindWithTag("ConnectionDialog") != null ||
			GameObject.FindWithTag("ErrorDialog") != null ||
			GameObject.FindWithTag("ExceptionAlertDialog") != null ||
			GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
			RequestStatusManager.IsNetworkBusy())
			return;
		
		if(_Button2 != null)
			_Button2.ProcessInput();
		
		if(_Button1 != null)
			_Button1.ProcessInput();
	}
	
	
	public virtual void Destroy ()
	{
		// Unity's Destroy takes effect at the end of the frame, so the callbacks can still read
		// _scanior, _level and _emblemMID after calling this.
		Destroy(gameObject);
		Destroy(_friendIconView);
		
		// Hides the foreground that Start scaled up, by zero scale rather than deactivation.
		GameObject.Find("GeneralFG").transform.localScale = Vector3.zero;
	}
	
	public virtual void Button1CallBack ()
	{
		// The card is always torn down first; then the mode decides which screen to return to.
		Destroy();
		
		// Change mode just closes the card and uncovers the emblem box page, which stayed open and
		// blocked while the card was up.
		if (_scanior == FROM_BOX_FOR_CHANGE)
		{
		}
		else if (_scanior == FROM_LEVEL_DETAIL)
		{
			// A guard by name keeps a second page from being made. The new object is named to
			// match that guard, while its component is fetched by tag, so the prefab must carry
			// the LevelDetailPageManager tag.
			if(GameObject.Find("LevelDetailPageManager") == null)
			{
				// Uses _level, so SetLevel must be called before this button in FROM_LEVEL_DETAIL
				// mode. A stamina cost under DIFF_MODE_STAMINA_NEEDED picks the mode variant of
				// the page.
				if( _level.GetStaminaCost() < MapGeneralLogicDataV2.DIFF_MODE_STAMINA_NEEDED )
					Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelDetailPageManagerForMode")).name = "LevelDetailPageManager";
				
				else
					Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelDetailPageManager")).name = "LevelDetailPageManager";
	
				((MonoLevelDetailPageManager)GameObject.FindWithTag("LevelDetailPageManager")
					.GetComponent(typeof(MonoLevelDetailPageManager))).Init(
						!MapGeneralLogicV2.IsNormalMode()?
						MonoLevelDetailPageManager.FROM_MAP_TO_SPECIAL_LEVEL
						: MonoLevelDetailPageManager.FROM_MAP_TO_NORMAL_LEVEL, _level,
						_levelMode, _useStaminaSaved);
				
			}
		}
		else if (_scanior == FROM_LEVEL_END)
		{
			// Same create-once pattern as the level detail page, with the level end page started
			// in its map-to-level-end mode.
			if(GameObject.Find("LevelEndPageManager") == null)
			{
				Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelEndPageManager")).name = "LevelEndPageManager";
				
				((MonoLevelEndPageManager)GameObject.FindWithTag("LevelEndPageManager")
					.GetComponent(typeof(MonoLevelEndPageManager))).Init(MonoLevelEndPageManager.FROM_MAP_TO_LEVEL_END);
			}
		}
		else if (_scanior == FROM_TASK_BOX || _scanior == FROM_WORLD_BOSS_EXCHANGE_BOX)
		{
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public virtual void Button2CallBack ()
	{
		Destroy();
		
		// Only change mode builds Button2, so the other modes' branches are empty. A different
		// emblem is sent with SecondState, whereas the box page's remove slot sends NoEmblemId
		// with FirstState.
		if (_scanior == FROM_BOX_FOR_CHANGE)
		{
			// Equipping the emblem already worn only shows a notice, with no request sent.
			if(_emblemMID == EmblemGeneralLogic.GetEquippedEmblemId())
			{
				if(GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
				{
					GameObject alreadyEquipedDialog
					= (GameObject) Instantiate(AssetBundleDataV2.LoadAsset(
											  "MenusV2/General/GeneralSingleButtonDialog") as GameObject);
					
					((MonoGeneralSingleButtonDialog)alreadyEquipedDialog
						.GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(
								HINT_TITLE_TEXT_ID, ALREADY_EQUIPED_CONTENT_TEXT_ID,
								COMFIRM_CHANGE_EMBLEM_CONTENT_TEXT_ID, null);
						
					// The notice is built only when no single-button dialog exists, so repeated
					// taps do not stack notices.
					alreadyEquipedDialog.name = "AlreadyEquipedDialog";
					
				}
			}
			
			else
				EmblemGeneralLogic.SendEquipEmblem(_emblemMID, EmblemGeneralLogic.SecondState);
		}
		else if (_scanior == FROM_LEVEL_DETAIL ||
			_scanior == FROM_LEVEL_END ||
			_scanior == FROM_TASK_BOX ||
			_scanior == FROM_WORLD_BOSS_EXCHANGE_BOX)
		{
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Level context only FROM_LEVEL_DETAIL needs, to rebuild the level detail page when the card
	/// closes.
	/// </summary>
	public virtual void SetLevel (LevelMetaDataV2 level, int mode, bool useStaminaSaved)
	{
		// Values are stored as given with no checks. If SetLevel never runs in FROM_LEVEL_DETAIL,
		// _level stays null and the stamina check in Button1CallBack throws.
		_level = level;
		_levelMode = mode;
		_useStaminaSaved = useStaminaSaved;
	}

}
