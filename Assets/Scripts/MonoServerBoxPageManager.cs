/*
 * Builds a vertically scrolling page of server entries with a textured logo above it. Awake sizes
 * a VerticalScrollerBase from the screen size and its aspect category, sets both title texts and
 * builds the logo quad. Init then makes one ServerFrame per server from ServerGeneralLogic and
 * stacks each one through AddServerFrame. Update passes input to every frame in _serverFrameList,
 * and Destroy removes all frame views before the page object itself, so frames must be added only
 * through AddServerFrame for both to reach them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mono server box page manager.
/// </summary>
[System.Serializable]
public class MonoServerBoxPageManager : MonoBehaviour
{
	private VerticalScrollerBase _scroller;	
	private List<ServerFrame> _serverFrameList;
	
	public static int TITLE_1_TEXT_ID=10361;
	public static int TITLE_2_TEXT_ID=10361;
	/// <summary>
	/// Vertical spacing between stacked frames, used by AddServerFrame.
	/// </summary>
	private static int FRAME_HEIGHT = 135;
	public static int TOP_RESTRICT = 230;
	public static int TOP_RESTRICT_IPAD = 230;
	public static int TOP_RESTRICT_IPHONE_5 = 230;
	public static float MOVE_RATIO = 1.0f;
	
	private static int BOTTOM_RESTRICT = 140;
	private static int BOTTOM_RESTRICT_IPAD = 148;
	private static int BOTTOM_RESTRICT_IPHONE_5 = 140;
	
	private static int LEFT_RESTRICT_IPHONE_OLD = 20;
	
	private static int RIGHT_RESTRICT_IPAD = 20;
	
	private static int RIGHT_RESTRICT_IPHONE_5 = 20;
	
	private static int H_ALIGN_PADDING = 0;
	private static int V_OFFSET_PADDING = 0;
	
	public void Awake()
	{
		// Each aspect category picks its own set of margins, and all three take their bounds from
		// half the screen size. For a screen height of 768 in the standard case, the first value
		// is 384 - 230 = 154 and the fourth is (int)(384 - 148) = 236. The fallback branch uses
		// LEFT_RESTRICT_IPHONE_OLD where the other two use their RIGHT_RESTRICT value; all three
		// are 20, so each gives -384 + 20 = -364 for that height.
		if (GlobalVars.GetAspectCategory () == GlobalVars.ScreenCategoryStandard)
			_scroller = new VerticalScrollerBase(
				transform.Find ("ScrollerView"),
				GlobalVars.GetScreenHeightForAspect()/2 - TOP_RESTRICT_IPAD,
				-GlobalVars.GetScreenWidthForAspect()/2, 
				(GlobalVars.GetScreenWidthForAspect()/ 2), 
				(int)(GlobalVars.GetScreenHeightForAspect()/2 - BOTTOM_RESTRICT_IPAD),
				(int)(-GlobalVars.GetScreenHeightForAspect()/2 + RIGHT_RESTRICT_IPAD),
				MOVE_RATIO);
		else if (GlobalVars.GetAspectCategory () == GlobalVars.ScreenCategoryUltraWide)
			_scroller = new VerticalScrollerBase(
				transform.Find ("ScrollerView"),
				GlobalVars.GetScreenHeightForAspect()/2 - TOP_RESTRICT_IPHONE_5,
				-GlobalVars.GetScreenWidthForAspect()/2, 
				(GlobalVars.GetScreenWidthForAspect()/ 2), 
				(int)(GlobalVars.GetScreenHeightForAspect() /2 - BOTTOM_RESTRICT_IPHONE_5),
				(int)(-GlobalVars.GetScreenHeightForAspect()/2 + RIGHT_RESTRICT_IPHONE_5),
				MOVE_RATIO);
		else
			_scroller = new VerticalScrollerBase(
				transform.Find ("ScrollerView"),
			GlobalVars.GetScreenHeightForAspect() /2 - TOP_RESTRICT,
			-GlobalVars.GetScreenWidthForAspect() /2, 
			(GlobalVars.GetScreenWidthForAspect() / 2), 
			(int)(GlobalVars.GetScreenHeightForAspect() /2 - BOTTOM_RESTRICT),
			(int)(-GlobalVars.GetScreenHeightForAspect() /2 + LEFT_RESTRICT_IPHONE_OLD),
			MOVE_RATIO);
		
		// Created only here, and Init, Destroy and AddServerFrame use it without a null check, so
		// they rely on Awake having run first.
		_serverFrameList = new List<ServerFrame> ();

		
		CommonMenuUIData.SetTextById (transform.Find ("Title1Text"), TITLE_1_TEXT_ID, CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextById (transform.Find ("Title2Text"), TITLE_2_TEXT_ID, CommonMenuUIData.ColorBlack, true);
		Texture2D TheImage = Resources.Load ("MenusV2/Index/LOGO", typeof(Texture2D)) as Texture2D;
		transform.Find ("Logo").gameObject.AddComponent<MeshFilter>();
		// Assumes the Logo child already has a renderer, since its material receives the loaded
		// texture.
		transform.Find ("Logo").gameObject.renderer.material.mainTexture = TheImage; 
		
		Mesh TheMesh = (((MeshFilter)transform.Find ("Logo").gameObject.GetComponent (typeof(MeshFilter)))).mesh;
		// The logo quad is 234 by 141 units centred on the origin, so its corners sit at ±117 and
		// ±70.5.
		float HalfHeight = 141 / 2.0f;
		float HalfWidth = 234 / 2.0f;
		
		// Six vertices rather than four: the two triangles share no vertex entries, so the
		// diagonal corners (-117,-70.5) and (117,70.5) each appear twice.
		TheMesh.vertices = new Vector3[]
		{
			new Vector3(-HalfWidth, -HalfHeight, 0),
			new Vector3(-HalfWidth, HalfHeight, 0),
			new Vector3(HalfWidth, HalfHeight, 0),		
			new Vector3(-HalfWidth, -HalfHeight, 0),
			new Vector3(HalfWidth, HalfHeight, 0),
			new Vector3(HalfWidth, -HalfHeight, 0)
		};
		// Each UV pairs with the vertex at the same index, so the texture spans the whole quad
		// once.
		TheMesh.uv = new Vector2[]
		{
			new Vector2(0, 0),
			new Vector2(0, 1),
			new Vector2(1, 1),		
			new Vector2(0, 0),
			new Vector2(1, 1),
			new Vector2(1, 0)
		};
		// Triangles are set after vertices, because Mesh checks each index against the vertex
		// count already assigned.
		TheMesh.triangles = new int[]
		{
			0, 1, 2,
			3, 4, 5
		};
		
		
	}
	
	
	public void Init()
	{		
		ServerFrame TheServerFrame = null;
		int Inter = 0;
		// Servers whose id string already names a frame in the scroller are skipped, so calling
		// Init again adds only servers not yet shown; the key is the id as text, the same string
		// ServerFrame.GetName gives its view.
		for (Inter = 0; Inter < ServerGeneralLogic.GetServerList().Count; Inter++)
		{
			if (_scroller.HasFrame(string.Empty + ServerGeneralLogic.GetServerList()[Inter].GetServerId()))
			{
				continue;
			}
			TheServerFrame = new ServerFrame (ServerGeneralLogic.GetServerList()[Inter]);
			TheServerFrame.SetAdminIcon ();
			AddServerFrame (TheServerFrame);
		}
	}

	public void Update()
	{
		// While any of these four dialogs exists, the page neither scrolls nor passes input to its
		// frames.
		if (GameObject.FindWithTag ("ConnectionDialog") != null || 
			GameObject.FindWithTag ("ErrorDialog") != null  || 
			GameObject.FindWithTag ("ExceptionAlertDialog") != null ||
			GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
			return;
		
		if (_scroller != null)
		{
			_scroller.UpdateScroll ();
			// Frames get input only while the scroller reports that it is not busy and is in
			// range.
			if (!_scroller.IsBusy() && _scroller.IsInRange())
			{
				for (int Inter = 0; Inter < _serverFrameList.Count; Inter ++)
				{
					_serverFrameList[Inter].ProcessInput();
				}
			}
			
		}
	}
	
	public void OnDrawGizmos()
	{
		if (_scroller != null)
			_scroller.DrawGizmos();
	}
	
	/// <summary>
	/// Frame views are destroyed one by one before the page's own game object; each view was made
	/// by its own Instantiate call in ServerFrame.
	/// </summary>
	public void Destroy()
	{
		for (int Inter = 0; Inter < _serverFrameList.Count; Inter ++)
		{
			_serverFrameList[Inter].DestroyView();
		}
		UnityEngine.Object.Destroy (gameObject);		
	}
	
	public void AddServerFrame (ServerFrame serverFrame)
	{
		_serverFrameList.Add (serverFrame);
		int Index = _serverFrameList.Count - 1;
		// A frame at index i is placed at y = i * 135, with both paddings zero; the third frame
		// added, index 2, goes to (0, 270, 0).
		Vector3 TheAlignOfCameraMoveTo = new Vector3(H_ALIGN_PADDING, Index*FRAME_HEIGHT+V_OFFSET_PADDING, 0);
		_scroller.AddFrameAtPosition(serverFrame, TheAlignOfCameraMoveTo);
	}
}
