/*
 * Builds a scrollable list of notification frames from FriendGeneralLogicV2.GetAllNotifications
 * and places each one by its index in a VerticalScrollerBase. Init adds frames that the scroller
 * does not already hold. Refresh destroys all frames and then calls Init to rebuild them. The
 * scroll offset is kept in a static field: Refresh and Destroy save it, and Init restores it, so a
 * rebuilt or reopened box returns to the same place. Update gives input to the back button and the
 * frames only while no blocking dialog is open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Object = UnityEngine.Object;

[Serializable]
public class MonoNotificationBoxPageManager : MonoBehaviour {
 private VerticalScrollerBase _scroller;

	[NonSerialized]
 public static int EMPTY_TITLE_TEXT_ID = 10093;

	[NonSerialized]
 public static int EMPTY_CONTENT_TEXT_ID = 10113;

 private System.Collections.Generic.List<NotificationFrame> _notificationFrameList;

 private BackButton _backButton;

 	/// <summary>
 	/// Vertical spacing between consecutive frames, in design-space units.
 	/// </summary>
 	[NonSerialized]
	private static int FRAME_HEIGHT = 135;

 	[NonSerialized]
	public static int TOP_RESTRICT = 230;

 	[NonSerialized]
	public static int TOP_RESTRICT_IPAD = 230;

 	[NonSerialized]
	public static int TOP_RESTRICT_IPHONE_5 = 230;

 	[NonSerialized]
	public static float MOVE_RATIO = 1f;

	/// <summary>
	/// Never assigned here, so both offsets stay at 0.
	/// </summary>
	[NonSerialized]
 private static int FRAME_OFFSET_X;

	[NonSerialized]
 private static int FRAME_OFFSET_Y;

 	[NonSerialized]
	private static int TOP_MARGIN = 140;

 	[NonSerialized]
	private static int TOP_MARGIN_IPAD = 148;

 	[NonSerialized]
	private static int TOP_MARGIN_IPHONE_5 = 140;

 	[NonSerialized]
	private static int BOTTOM_MARGIN = 20;

 	[NonSerialized]
	private static int BOTTOM_MARGIN_IPAD = 20;

 	[NonSerialized]
	private static int BOTTOM_MARGIN_IPHONE_5 = 20;

 	/// <summary>
 	/// Static so that it survives this object's destruction and applies to the next box instance.
 	/// </summary>
 	[NonSerialized]
	private static float _savedScrollY;

 public virtual void Awake ()
 	{
		// Scroller bounds depend on the aspect category. With a design height of 768, the standard
		// case passes 384 - 230 = 154, a top of 384 - 148 = 236 and a bottom of -384 + 20 = -364.
		if ( GlobalVars.GetAspectCategory()==GlobalVars.ScreenCategoryStandard )
			_scroller = new VerticalScrollerBase( transform, GlobalVars.GetScreenHeightForAspect()/2-TOP_RESTRICT_IPAD, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2, (GlobalVars.GetScreenHeightForAspect()/2)-TOP_MARGIN_IPAD, (-GlobalVars.GetScreenHeightForAspect()/2)+BOTTOM_MARGIN_IPAD, MOVE_RATIO );
		else
			if ( GlobalVars.GetAspectCategory()==GlobalVars.ScreenCategoryUltraWide )
				_scroller = new VerticalScrollerBase( transform, GlobalVars.GetScreenHeightForAspect()/2-TOP_RESTRICT_IPHONE_5, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2, (GlobalVars.GetScreenHeightForAspect()/2)-TOP_MARGIN_IPHONE_5, (-GlobalVars.GetScreenHeightForAspect()/2)+BOTTOM_MARGIN_IPHONE_5, MOVE_RATIO );
			else
				_scroller = new VerticalScrollerBase( transform, GlobalVars.GetScreenHeightForAspect()/2-TOP_RESTRICT, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2, (GlobalVars.GetScreenHeightForAspect()/2)-TOP_MARGIN, (-GlobalVars.GetScreenHeightForAspect()/2)+BOTTOM_MARGIN, MOVE_RATIO );
		_notificationFrameList = new System.Collections.Generic.List<NotificationFrame>();
		GameObject backButton = Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton") ) as GameObject;
		_backButton = new BackButton( backButton.transform , new CompilerGenerated.ButtonCallback(BackCallBack) );
 	}

 public virtual void Init (  )
 	{
		Init( true );
 	}

 public virtual void Init ( bool withHint )
 	{
		MonoNotificationBoxPageManager self = this;
		System.Collections.Generic.List<NotificationItemV2> notifications = FriendGeneralLogicV2.GetAllNotifications();
		for ( int i = 0; i < notifications.Count; i++ )
			{
				// Each frame is keyed by message type followed by id. Existing keys are skipped,
				// so repeated Init calls do not add duplicates.
				if ( _scroller.HasFrame( ""+notifications[i].GetMessageType()+notifications[i].GetId() ) )
					continue;
				NotificationFrame frame = new NotificationFrame( notifications[i] );
				frame.SetIconImage( notifications[i].GetAvatarIndex() );
				AddNotificationFrame( frame );
			}
		// With withHint set, an empty list shows a single-button dialog, but only if one is not
		// already open. Its button runs BackCallBack and leaves the page.
		if ( withHint )
			if ( notifications.Count==0 )
				if ( GameObject.FindWithTag("GeneralSingleButtonDialog")==null )
					{
						Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
						((MonoGeneralSingleButtonDialog) GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init( EMPTY_TITLE_TEXT_ID, EMPTY_CONTENT_TEXT_ID, (ICallable) new ButtonCallback( BackCallBack ) );
					}
		// Restoring the scroll position after the frames are added lets it apply to the full list.
		self.RestoreScrollPosition();
 	}

 public virtual void Refresh (  )
 	{
		Refresh( true );
 	}

 public virtual void Refresh ( bool withHint )
 	{
		MonoNotificationBoxPageManager self = this;
		// The position is saved before the frames are cleared, so the rebuilt list can return to
		// the same offset.
		self.SaveScrollPosition();
		for ( int i = 0; i < _notificationFrameList.Count; i++ )
			_notificationFrameList[i].DestroyView();
		_notificationFrameList.Clear();
		_scroller.ClearFrames();
		Init( withHint );
 	}

 public virtual void Start (  )
 	{
 	}

 public virtual void Update (  )
 	{
		// The frame detail and empty-list dialogs are added to the usual blocking dialogs, so taps
		// do not pass through them.
		if ( GameObject.FindWithTag("ConnectionDialog")!=null || GameObject.FindWithTag("ErrorDialog")!=null || GameObject.FindWithTag("ExceptionAlertDialog")!=null || GameObject.FindWithTag("GeneralSingleButtonDialog")!=null || GameObject.FindWithTag("ViewFriendDetailDialog")!=null )
			return;
		_backButton.ProcessInput();
		if ( !ReferenceEquals( _scroller, null ) )
			{
				_scroller.UpdateScroll();
				// Frames get input only while the scroller reports that it is not busy and is in
				// range.
				if ( !_scroller.IsBusy() )
					if ( _scroller.IsInRange() )
						for ( int i = 0; i < _notificationFrameList.Count; i++ )
							_notificationFrameList[i].ProcessInput();
			}
 	}

 public virtual void OnDrawGizmos (  )
 	{
		if ( !ReferenceEquals( _scroller, null ) )
			_scroller.DrawGizmos();
 	}

 public virtual void Destroy (  )
 	{
		MonoNotificationBoxPageManager self = this;
		self.SaveScrollPosition();
		for ( int i = 0; i < _notificationFrameList.Count; i++ )
			_notificationFrameList[i].DestroyView();
		_backButton.DestroyButton();
		Destroy( gameObject );
 	}

 public virtual void AddNotificationFrame ( NotificationFrame notificationFrame )
 	{
		_notificationFrameList.Add( notificationFrame );
		int index = _notificationFrameList.Count - 1;
		// Position grows with the frame's index. With zero offsets, the fourth frame (index 3)
		// sits at y = 3*135 = 405.
		Vector3 position = new Vector3( FRAME_OFFSET_X, (index*FRAME_HEIGHT)+FRAME_OFFSET_Y, 0 );
		_scroller.AddFrameAtPosition( notificationFrame, position );
 	}

 public virtual void BackCallBack (  )
 	{
		Destroy();
		if ( GameObject.Find("FriendTopBtnManager")==null )
			Object.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager") ).name = "FriendTopBtnManager";
 	}

 private void SaveScrollPosition (  )
 	{
		_savedScrollY = _scroller.GetScrollY();
 	}

 private void RestoreScrollPosition (  )
 	{
		// A saved value of 0 counts as nothing to restore. Whatever setPosition returns replaces
		// the saved value.
		if ( _savedScrollY!=0 )
			_savedScrollY = _scroller.setPosition( _savedScrollY );
 	}
}
