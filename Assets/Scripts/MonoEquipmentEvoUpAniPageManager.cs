/*
 * Plays an equipment evolution animation: the evolve-step cards orbit and shrink into the source
 * equipment's figure, the figure shrinks away, and then a separate show page presents the result.
 * Awake creates the back button and ring. Init builds the title, figure and frames; it uses both
 * of those objects and reads the static source ID and evolve index, so all must be ready first.
 * Start sets the timers that Update counts down. On a 3 s clock the ring runs for the first 1.75
 * s, the figure shrinks from 1 s to about 2 s, and the show page opens at 2 s. Once that page is
 * gone, Destroy tears everything down and opens the detail page for the output equipment.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class MonoEquipmentEvoUpAniPageManager : MonoBehaviour
{
	/// <summary>
	/// Countdown timers in seconds, set in Start and reduced by Time.deltaTime in Update;
	/// _aniTimeLeft is the master clock starting at _timeLastAll.
	/// </summary>
	private float _aniTimeLeft;
	private float _ringTimeLeft;
	private float _zoomTimeLeft;
	
	private int _scanior;
	
	private BackButton _backButton;
	
	private int _outputEquipmentID;
	[NonSerialized]
	public static int _sourceEquipmentID;
	[NonSerialized]
	public static int _sourceEquipmentEvolveIndex;
	
	private EquipmentMetaBase _equipBase;
	private EquipmentTitle _equipmentTitle;
	private BaseFigure _equipFigure;
	private byte _expAddRatio;
	
	private int _costSoftCoins;
	private int _addExp;
	
	private Transform _ringTrans;
	
	
	[NonSerialized]
	private static float _timeLastAll					=	3.0f;
	[NonSerialized]
	private static float _ringAnimLast					=	1.75f;
	[NonSerialized]
	private static float _newEquipmentAniTime			=	1;
	[NonSerialized]
	private static float _equipmentFigureZoomTime			=	1.6f;
	[NonSerialized]
	private static float _equipmentFigureZoomTimeDirectly	=	1f;
	
	[NonSerialized]
	public static int FROM_EVO_UP_TO_EVO_UP_ANI = 1;
	
	private float _ringRadius;
	[NonSerialized]
	private static float _ringBaseRadius				=	200.0f;
	
	private float _ringRadianSpeed;
	[NonSerialized]
	private static float _ringBaseRadianSpeed			=	(float)3.0f*Mathf.PI;
	
	private float _ringRadian;
	
	[NonSerialized]
	private static Vector3 _ringBeginScale				=	Vector3.one;
	[NonSerialized]
	private static Vector3 _equipmentFrameBeginScale	=	Vector3.one*(float)0.7f;
	
	/// <summary>
	/// Set once the show page has been created; from then on Update waits for that page to
	/// disappear, then calls Destroy.
	/// </summary>
	private bool _isNewEquipmentAniTimePlay;
	
	private List<EquipmentFrame> _equipFrameList;
	
    public virtual void Awake()    //before Start()
    {
		GameObject tempObject	=	(GameObject)Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton") );
		
		_backButton	=	new BackButton( tempObject.transform, null );
		_backButton.ProcessInput();
		
		_ringTrans	=	( (GameObject)Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Equipment/PowerEvoUpRing") ) ).transform;
    }

	public virtual void Init(int equipID, int scanior)
	{
		// Zero keeps whatever output ID was already stored.
		if(equipID!=0)	_outputEquipmentID		=	equipID;
		_scanior					=	scanior;
		
		_equipBase			=	new EquipmentMetaBase(_sourceEquipmentID, 0);
        _equipmentTitle	=	new EquipmentTitle( _equipBase );
        _equipmentTitle.GetTransform().position	=	_backButton.GetButtonTransform().position;
        _equipmentTitle.GetTransform().position	=	_equipmentTitle.GetTransform().position + new Vector3(460,-5,0);
		
		string	figureName	=	string.Empty+_equipBase.GetTertiaryStat();
		// Left-pads the tertiary stat with zeros to at least three characters to form the figure
		// asset name, e.g. 7 becomes 007 while 1234 is unchanged.
		for(; figureName.Length<3; figureName = "0"+figureName);
		
		_equipFigure		=	new BaseFigure("MenusV2/Equipment/AllEquipmentFigures/"+figureName);
		_equipFigure.GetTransform().position	=	new Vector3(0,_equipmentTitle.GetTransform().position.y-200,0);	
		_equipFigure.GetTransform().parent	=	this.transform;	
		
		GameObject.Find("GeneralFG").transform.localScale	=	CommonMenuUIData.ScaleLarge;
		
		// The ring sits on the figure, one unit lower on z.
		_ringTrans.position			=	_equipFigure.GetTransform().position+new Vector3(0,0,-1);
		
		_initEquipFrames();
		if(GameObject.FindWithTag("MainMenuTab"))
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.SoundIndex11);
	}
	
	private void _initEquipFrames()
	{
		_equipFrameList	=	new List<EquipmentFrame>();
		
		List<List<int>> _evoCards	=	EquipmentGeneralLogicData.GetEvolveSteps( _sourceEquipmentID );
		// One frame per card ID in the chosen evolve step.
		for(int i=0; i<_evoCards[_sourceEquipmentEvolveIndex].Count; i++)
		{
			EquipmentFrame _equipFrame	=	new EquipmentFrame(null, _evoCards[_sourceEquipmentEvolveIndex][i], 1, 0, true, null );
			_equipFrame.SetParent(_equipFrame.CreateItem().transform);
			_initEquipFrame( _equipFrame, i );
		}
	}
	
	private void _initEquipFrame( EquipmentFrame _equipFrame, int idx )
	{
		_equipFrameList.Add(_equipFrame);

		// Frames are spaced 72° apart on a circle of radius 200 around the ring, e.g. idx 2 sits
		// at 144°, and 0.01 below the ring on z.
		float	radian	=	2*Mathf.PI/5*idx;
		_equipFrame.GetTransform().position	=	
		new Vector3(   _ringBaseRadius*Mathf.Cos(radian)+_ringTrans.position.x,   _ringBaseRadius*Mathf.Sin(radian)+_ringTrans.position.y,   _ringTrans.position.z-0.01f);
		_equipFrame.GetTransform().localScale	=	_equipmentFrameBeginScale;
		_equipFrame.ProcessInput();
	}

    public virtual void Start()    //after Awake()
    {
		_aniTimeLeft			=	_timeLastAll;
		
		_ringTimeLeft			=	_ringAnimLast;
		
		_ringRadius				=	_ringBaseRadius;
		_ringRadian				=	0;
		_ringRadianSpeed		=	(float)0.5f*Mathf.PI;
		
		// The counter starts at the 1 s direct time, but Update measures zoom progress against the
		// 1.6 s zoom time.
		_zoomTimeLeft			=	_equipmentFigureZoomTimeDirectly;
		
    }
    public virtual void Update()   //every frame
    {
		// Returning before any timer is decreased pauses the whole animation while one of these
		// dialogs is open.
		if(	(GameObject.FindWithTag("ConnectionDialog")!=null) || (GameObject.FindWithTag("ErrorDialog")!=null) || (GameObject.FindWithTag("ExceptionAlertDialog")!=null)	)
	        	return;
	        
		_backButton._bufferTime--;
		_backButton.ProcessInput();
		
		_aniTimeLeft	-=	Time.deltaTime;
		
		if(_isNewEquipmentAniTimePlay)
			if(GameObject.FindWithTag("EquipmentShowAniPageManager")==null)
			{
				if(GameObject.Find("GeneralFG"))
					GameObject.Find("GeneralFG").transform.localScale	=	Vector3.zero;
				// This calls the class's own parameterless Destroy, which also opens the detail
				// page.
				Destroy();
			}
		
		_ringTimeLeft	-=	Time.deltaTime;	
		if(_ringTimeLeft>=0)
		{
			// Cubic ease-in over the ring time: halfway through, with 0.875 s left, the parameter
			// is 0.5³ = 0.125.
			float	lerpParam			=	Mathf.Pow( (_ringAnimLast-_ringTimeLeft)/_ringAnimLast, 3 );
			_ringTrans.localScale			=	Vector3.Lerp(_ringBeginScale, Vector3.zero, lerpParam);
			_ringRadius						=	Mathf.Lerp(_ringBaseRadius, 0, lerpParam);
			// The lerp starts from the current speed, not the initial one, so the speed approaches
			// 3π faster than lerpParam alone would give.
			_ringRadianSpeed				=	Mathf.Lerp(_ringRadianSpeed, _ringBaseRadianSpeed, lerpParam);
			_ringRadian						+=	_ringRadianSpeed * Time.deltaTime;
			for(int i=0; i<_equipFrameList.Count; i++)
			{
				float	radian			=	2*Mathf.PI/5*i + _ringRadian;
				_equipFrameList[i].GetTransform().position		=	
				new Vector3(   _ringRadius*Mathf.Cos(radian)+_ringTrans.position.x,   _ringRadius*Mathf.Sin(radian)+_ringTrans.position.y,   _equipFrameList[i].GetTransform().position.z);
				_equipFrameList[i].GetTransform().localScale		=	Vector3.Lerp(_equipmentFrameBeginScale, Vector3.one*0, lerpParam);
			}
		}
		else
		{
			for(int i=0; i<_equipFrameList.Count; i++)
				_equipFrameList[i].GetTransform().localScale		=	Vector3.zero;
			_ringTrans.localScale			=	Vector3.zero;
		}
		
		// Starts after 1 s of elapsed time, when _aniTimeLeft drops to 2.
		if(_aniTimeLeft<=_timeLastAll-_equipmentFigureZoomTimeDirectly)
			if(_zoomTimeLeft>0)
			{
				_zoomTimeLeft				-=	Time.deltaTime;
				// With 1 s on the counter, progress runs from (1.6−1)/1.6 = 0.375 toward 1; each
				// step lerps from the current scale, so the shrink compounds.
				if(_zoomTimeLeft>0)
					_equipFigure.GetTransform().localScale = Vector3.Lerp(_equipFigure.GetTransform().localScale, Vector3.zero, (_equipmentFigureZoomTime-_zoomTimeLeft)/_equipmentFigureZoomTime);	
			}
		
		// Fires once 2 s have passed; the flag keeps it from firing again after the show page is
		// created.
		if(_aniTimeLeft<=_newEquipmentAniTime)
			if(!_isNewEquipmentAniTimePlay)
				_initEvoEquipFrame( EquipmentGeneralLogic.FindById(_outputEquipmentID).GetMetaId() );
    }
	
	private void _initEvoEquipFrame( int metaId )
	{
		// If a show page already exists, the flag stays false, and Update tries again on the next
		// frame.
		if(GameObject.FindWithTag("EquipmentShowAniPageManager")==null)
		{
			(Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentShowAniPageManager") ) as GameObject).name = "EquipmentShowAniPageManager";
			((MonoEquipmentShowAniPageManager)GameObject.FindWithTag( "EquipmentShowAniPageManager" ).GetComponent( typeof(MonoEquipmentShowAniPageManager) )).Init(metaId, MonoEquipmentShowAniPageManager.FROM_EVO_ANI);
			
			_isNewEquipmentAniTimePlay	=	true;
		}
	}

    public virtual void Destroy()  //final call when del the GameObject if needed
    {
		for( int i=0; i<_equipFrameList.Count; i++ )
			_equipFrameList[i].Destroy();
		
		_backButton.DestroyButton();
		_equipmentTitle.DestroyView();
		
		// These calls take an argument, so they go to UnityEngine.Object.Destroy, which removes
		// the objects at the end of the frame.
		Destroy( _ringTrans.gameObject );
		Destroy( this.gameObject );

		if(GameObject.Find("GeneralFG"))
			GameObject.Find("GeneralFG").transform.localScale	=	Vector3.zero;

		
		// Creates a detail page only if none is found by name, then looks it up by tag to pass it
		// the output equipment ID.
		if(GameObject.Find("EquipmentDetailPageManager")==null)
			(Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager") ) as GameObject).name = "EquipmentDetailPageManager";
		((MonoEquipmentDetailPageManager)GameObject.FindWithTag( "EquipmentDetailPageManager" ).GetComponent( typeof(MonoEquipmentDetailPageManager) )).Init( 0, 0, _outputEquipmentID, MonoEquipmentDetailPageManager.FROM_SELECT_EQUIP_TO_EVO_UP);
    }
}
