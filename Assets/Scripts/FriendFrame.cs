/*
 * Builds and runs one tappable row of the friend list from a prefab, filled from the FriendItemV2
 * found for a uid. The constructor loads the view, sets name and level, then calls
 * RefreshStatusTexts and SetButtons; callers then set the portrait and VIP emblem through
 * SetIconFrame and SetVipMarkFrame. Each input pass keeps the new-entry mark in step with the
 * friend data, and a tap hands the uid to the stored callback. Icon sheet materials sit in a
 * static cache that FriendMemberFrame also uses.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class FriendFrame : SimpleRectButtonBase, IPlayerRef {
	static private int _itemNameStrID = 10024;
	/// <summary>
	/// Holds one loaded icon-sheet material per sheet category above 0, shared by every friend and
	/// member row; the code here only adds entries, keyed by category, and never loads the same
	/// category twice.
	/// </summary>
	static public Dictionary<int, Material> MaterialCache = new Dictionary<int, Material>();
	static private int _latestLoginStrID = 10084;
	static private int _friendPointStrID = 10115;
	private GameObject _frameView;
	private ICallable _callBack;
	
	private int _friendUID;
	private FriendItemV2 _friendBase;
	
	/// <summary>
	/// Read by RefreshStatusTexts to hide the time text and to pick the cooldown value as the point
	/// count; it starts false.
	/// </summary>
	private bool _isAssistant = false;
	private bool _isMarked;
	
	static private int _width = 375;
	static private int _height = 120;
		
	/// <summary>
	/// GetId returns this same value for every row, so it does not tell rows apart; GetName and
	/// GetFriendUid carry the uid.
	/// </summary>
	static private int _index = 135;

	/// <summary>
	/// Builds the entry of the friend or suggested assistant with uid friendUID: name, level, and
	/// the login and point texts. callBack gets the uid when the entry is tapped.
	/// </summary>
	public FriendFrame(ICallable callBack, int friendUID) : base(null, null, _width, _height) {
		_callBack = callBack;
		_friendUID = friendUID;
		// A player the server suggests as an assistant is in the sorted list, not among the friends.
		_friendBase = FriendGeneralLogicV2.FindFriend(friendUID) ?? FriendGeneralLogicV2.FindSortedFriend(friendUID);
		// The uid must be in one of the two lists searched above, since the name and level lines
		// below use _friendBase without a null check.
		_frameView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendFrame")) as GameObject;
		// GetName reads _friendUID, so the uid has to be stored before this line.
		_frameView.name = GetName();
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NameText"), _friendBase.GetDisplayName(), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("LevelText"), LocalizationGeneralLogicData.GetText(_itemNameStrID) + _friendBase.GetLevel(), CommonMenuUIData.ColorGrayMedium, true);
		// Passes the field, which is false here, so both the login text and the point text are
		// shown.
		RefreshStatusTexts(_isAssistant);
		SetButtons(_frameView.transform, _frameView.transform);
	}
	
	/// <summary>
	/// The field _isAssistant decides whether the time text is hidden and whether the cooldown
	/// value is used, while the isAssistant argument only decides whether the point text is hidden.
	/// </summary>
	public virtual void RefreshStatusTexts(bool isAssistant){
		
		if(_isAssistant){
			_frameView.transform.Find("TimeText").localScale = Vector3.zero;	
		}
		else{
			// Orchid marks a friend with a VIP level above 0; level 0 or below keeps orange.
			var color = _friendBase.GetVipLevel() <= 0 ? CommonMenuUIData.ColorOrange : CommonMenuUIData.ColorOrchid;
			
			CommonMenuUIData.SetTextById(_frameView.transform.Find("TimeText"),
														 _latestLoginStrID,
														 color,
														 true
													   );
		}														
		
		if(isAssistant){
			_frameView.transform.Find("FriendPointText").localScale = Vector3.zero;
		}
		else{
			// Points stay 0 when the friend last fought after today's UTC day start. Example: a
			// friend at VIP level v who last fought before that start shows ListPageSize plus
			// Bonus13Values[v] in orchid when that bonus is positive, or ListPageSize alone in
			// orange.
			var pointNum = 0;
			var pointColor = CommonMenuUIData.ColorOrange;
			if(_isAssistant)
				pointNum = FriendGeneralLogicV2.RefreshCooldown;
			else if(_friendBase.GetLastFightTime() < GlobalVars.GetUtcDayStartUnixTime()){
				pointNum = FriendGeneralLogicV2.ListPageSize;
				// GetVipLevel() serves as an index here, so it must lie within Bonus13Values,
				// including for level 0.
				if(VIPGeneralLogicData.Bonus13Values[_friendBase.GetVipLevel()]>0){
					pointNum += VIPGeneralLogicData.Bonus13Values[_friendBase.GetVipLevel()];
					pointColor = CommonMenuUIData.ColorOrchid;
				}
			}
			
			var text = LocalizationGeneralLogicData.GetText(_friendPointStrID);
			
			// Regex.Replace swaps every "#1" in the localized text for the number; a text without
			// the placeholder is shown as it is.
			var pattern = new System.Text.RegularExpressions.Regex("#1");
			if(pattern.IsMatch(text)){
				text = pattern.Replace(text, ""+pointNum);	
			}
			
			CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("FriendPointText"),
													 	 text,
														 pointColor,
														 true
												   	   );
			
			// Restores the point text's size, since a call with isAssistant true scales it to
			// zero.
			_frameView.transform.Find("FriendPointText").localScale = Vector3.one * 6.2f;
		}

	}
		
	/// <summary>
	/// Takes a 1-based icon number; category is (icon-1)/IconsPerSheet. Icons 1 through
	/// IconsPerSheet give 0 and keep the material already on the Icon, while icon IconsPerSheet+1
	/// gives 1, loads or reuses AllFriendIcons1 and becomes icon 1 of that sheet. Icon 0 or below
	/// gives category 0 or less and also keeps the current material.
	/// </summary>
	public virtual void SetIconFrame(int icon){
		
		var category = (icon-1) / CostumeGeneralLogicV2.IconsPerSheet;
		if(category>0){
			if(!MaterialCache.ContainsKey(category))
				MaterialCache.Add(category, AssetBundleDataV2.LoadAsset("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons"+category) as Material);

			(_frameView.transform.Find("Icon").renderer).material = MaterialCache[category];
			icon -= (category*CostumeGeneralLogicV2.IconsPerSheet);
		}
		
		// Width and height are read after any material swap, so the UVs match the sheet actually
		// applied; in Unity, reading MeshFilter.mesh gives this object its own mesh copy, so the
		// new UVs change only this row.
		var w = _frameView.transform.Find("Icon").renderer.material.mainTexture.width;
		var h = _frameView.transform.Find("Icon").renderer.material.mainTexture.height;
		((MeshFilter)_frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = FriendGeneralLogicDataV2.GetFriendIconUvs(icon, w, h);
	}
	
	/// <summary>
	/// A vipnum of 0 hides the emblem at scale zero; any other value sets the emblem UVs and
	/// restores scale 1, so a later call can show it again.
	/// </summary>
	public virtual void SetVipMarkFrame(int vipnum){
		var vipSymb = _frameView.transform.Find("VIPMark");
		
		if(vipnum==0)
			vipSymb.localScale = Vector3.zero;
		else{
			var w = vipSymb.renderer.material.mainTexture.width;
			var h = vipSymb.renderer.material.mainTexture.height;
			((MeshFilter)vipSymb.GetComponent(typeof(MeshFilter))).mesh.uv = EmblemGeneralLogicData.GetEmblemIconUVs(vipnum,w,h);
			vipSymb.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// The uid goes boxed as the only call argument; with no callback a tap does nothing here.
	/// </summary>
	public override void OnClick(){
		if(_callBack!=null){
			_callBack.Call(new object[]{_friendUID});
		}
	}
		
	/// <summary>
	/// Sound plays only when a callback exists and an object tagged MainMenuTab is found.
	/// </summary>
	public override void PlayClickSound(){
		if(_callBack!=null)
			if(GameObject.FindWithTag("MainMenuTab"))
				((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
	}
	
	/// <summary>
	/// After base input handling, each pass shows NewMark at scale 1 or hides it at 0 according to
	/// GetIsNew, so the mark follows the friend data without a separate refresh call.
	/// </summary>
	public override void ProcessInput(){
		base.ProcessInput();
		if(_friendBase==null || _frameView==null)
			return;
			
		if(_friendBase.GetIsNew())
			_frameView.transform.Find("NewMark").localScale = Vector3.one;
		else
			_frameView.transform.Find("NewMark").localScale = Vector3.zero;
	}
	
	public virtual void DestroyView() {
		UnityEngine.Object.Destroy(_frameView);
	}
	
	public virtual Transform GetTransform() {
		return _frameView.transform;
	}
	
	public virtual int GetId() {
		return _index;
	}
	
	public virtual string GetName() {
		return ""+_friendUID;
	}
	
	/// <summary>
	/// Empty, as the base got no pressed or released transforms for this row.
	/// </summary>
	protected override void ShowPressedVisual() {}
	protected override void ShowReleasedVisual() {}
	
	/// <summary>
	/// Hides the BG child by scaling it to zero; nothing in this class shows it again.
	/// </summary>
	public virtual void HideBackground(){
		_frameView.transform.Find("BG").localScale = Vector3.zero;
	}
	
	public virtual int GetFriendUid() {
		return _friendUID;
	}
	
	public virtual FriendItemV2 GetFriendItem(){
		return _friendBase;	
	}

}
