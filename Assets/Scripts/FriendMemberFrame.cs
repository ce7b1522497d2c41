/*
 * Builds one tappable guild-member row from the same prefab as the friend rows, filling name,
 * level and a title chosen from the member's position, and hiding the friend-point line. Icon
 * sheets come from FriendFrame.MaterialCache, so both row kinds share loaded materials. A tap
 * hands the member's player id to the callback and then applies the base highlight shader.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using Combat;

[System.Serializable]
public class FriendMemberFrame : SimpleRectButtonBase, IPlayerRef {
	
	static private int _mastertag = 10476;
	static private int _helpertag1 = 10477;
	static private int _helpertag2 = 10479;
	
	protected GameObject _frameView;
	private Boo.Lang.ICallable _callBack;
	private MemberItem _member;
	
	private int _scanior;
	
	static private int _itemNameStrID = 10024;
	static private int _latestLoginStrID = 10084;
	static private int _friendPointStrID = 10115;
	
	static private int _width = 375;
	static private int _height = 120;
	
	/// <summary>
	/// GetId returns this same value for every row; GetName carries the player id instead.
	/// </summary>
	static private int _index = 135;

	/// <summary>
	/// Builds the entry of a guild member for the friend box opened as scanior: name, level and the
	/// member's title. callBack gets the member's uid when the entry is tapped.
	/// </summary>
	public FriendMemberFrame(Boo.Lang.ICallable callBack, MemberItem member, int scanior) : base(null, null, _width, _height) {
		_callBack = callBack;
		_member = member;
		_scanior = scanior;
		_frameView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendFrame")) as GameObject;
		// member must not be null: its player id names the object here and its fields fill the
		// texts below.
		_frameView.name = GetName();
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NameText"), member.GetNickName(), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("LevelText"), LocalizationGeneralLogicData.GetText(_itemNameStrID) + member.GetLevel(), CommonMenuUIData.ColorGrayMedium, true);
		// The leader and elders carry their tag in the time line; plain members show none.
		int tagTextId = member.GetPosition() == CommunityGeneralLogicData.FirstTypeId ? _mastertag : (member.GetPosition() == CommunityGeneralLogicData.SecondTypeId ? _helpertag1 : _helpertag2);
		// Position FirstTypeId gets _mastertag, SecondTypeId gets _helpertag1, and every other
		// position falls to _helpertag2; the chosen text fills the TimeText line.
		CommonMenuUIData.SetTextById(_frameView.transform.Find("TimeText"), tagTextId, CommonMenuUIData.ColorGrayMedium, true);
		// Members show no friend points, so the prefab's point line is scaled to zero.
		HideFriendPointText();
		SetButtons(_frameView.transform, _frameView.transform);
	}

	public virtual void HideFriendPointText(){
		_frameView.transform.Find("FriendPointText").localScale = Vector3.zero;
	}

	/// <summary>
	/// Uses the same sheet rule as FriendFrame.SetIconFrame: (icon-1)/IconsPerSheet picks the
	/// sheet, category 0 keeps the Icon's current material, and a higher category is loaded once
	/// into the shared cache, with the icon rebased to that sheet.
	/// </summary>
	public virtual void SetIconFrame(int icon){
		
		var category = (icon-1) / CostumeGeneralLogicV2.IconsPerSheet;
		if(category>0){
			if(!FriendFrame.MaterialCache.ContainsKey(category)){
				FriendFrame.MaterialCache.Add(category, AssetBundleDataV2.LoadAsset("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons"+category) as Material);
			}
			(_frameView.transform.Find("Icon").renderer).material = FriendFrame.MaterialCache[category];
			icon -= (category*CostumeGeneralLogicV2.IconsPerSheet);
		}
		
		// Sizes are read after the material swap so the UVs match the applied sheet.
		var w = _frameView.transform.Find("Icon").renderer.material.mainTexture.width;
		var h = _frameView.transform.Find("Icon").renderer.material.mainTexture.height;
		((MeshFilter)_frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = FriendGeneralLogicDataV2.GetFriendIconUvs(icon, w, h);
	}

	/// <summary>
	/// The callback gets the player id as its only argument; the highlight is applied on every tap,
	/// even with no callback set.
	/// </summary>
	public override void OnClick(){
		if(_callBack!=null)
			_callBack.Call(new object[]{_member.GetPlayerId()});	
		
		ApplyHighlightShader();
	}
		
	/// <summary>
	/// Sound plays only when a callback exists and an object tagged MainMenuTab is found.
	/// </summary>
	public override void PlayClickSound(){
		if(_callBack!=null)
			if(GameObject.FindWithTag("MainMenuTab"))
				((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);						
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
		return ""+_member.GetPlayerId();
	}
	
	/// <summary>
	/// Empty, as the base holds no pressed or released transforms for this row.
	/// </summary>
	protected override void ShowPressedVisual() {}
	protected override void ShowReleasedVisual() {}
	
	/// <summary>
	/// A vipnum of 0 hides the emblem at scale zero; other values set the emblem UVs and restore
	/// scale 1.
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
}
