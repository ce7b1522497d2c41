/*
 * Drives one level icon on the map: a rectangular button whose child transforms are shown or
 * hidden by setting their local scale to one or zero. Each frame ProcessInput lets the base handle
 * input, then compares the live level metadata with a private snapshot. Only when community
 * progress, finish packets or finish counts differ does it redraw the icon, borders, frameworks
 * and progress bar, and then take a new snapshot. The title text and event marks are rebuilt every
 * frame unless the new-level timer is running. The pop-in effect moves the button under a
 * temporary pivot until the bounce ends, and a click hands the level metadata to the stored
 * callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[Serializable]
public class LevelButtonV2:SimpleRectButtonBase
{
	/// <summary>
	/// Text ids looked up through LocalizationGeneralLogicData.GetText when the title below the
	/// icon is built.
	/// </summary>
	[NonSerialized]
	protected static int ExpiredLocalizationId = 10160;
	[NonSerialized]
	protected static int RemainingTimeLocalizationId = 10161;
	[NonSerialized]
	protected static int LockedLocalizationId = 10181;
	[NonSerialized]
	protected static int ProgressLocalizationId = 10754;
	[NonSerialized]
	protected static int ReadLocalizationId = 10755;
	[NonSerialized]
	protected static float DefaultRatio = 0.7f;
	[NonSerialized]
	protected static int FrameCount = 120;
	/// <summary>
	/// Halved with integer division, so the effect pivot sits 60 units below the button.
	/// </summary>
	[NonSerialized]
	protected static int EffectOffsetHeight = 120;
	/// <summary>
	/// Seconds the timer runs before the open icon is applied and the bounce starts ticking.
	/// </summary>
	[NonSerialized]
	protected static float NewEffectDuration = 0.1f;
	[NonSerialized]
	protected static float BounceHeight = 0.8f;
	[NonSerialized]
	protected static float BounceSpeed = 3;
	/// <summary>
	/// Static cache shared by every button, holding one material per icon sheet, keyed by sheet
	/// number and filled on first use.
	/// </summary>
	[NonSerialized]
	public static Dictionary<int, Material> MapIconMaterials = new Dictionary<int, Material>();
	/// <summary>
	/// Icons per sheet: icon 234 lies on sheet 2 at local index 34.
	/// </summary>
	[NonSerialized]
	public static int MapIconsPerSheet = 100;
	/// <summary>
	/// Applied to both title texts whenever a framework branch shows them.
	/// </summary>
	[NonSerialized]
	protected static float TitleTextScale = 7f;
	[NonSerialized]
	private static float DefaultOffset = -6f;
	
	protected GameObject _buttonView;
	protected Boo.Lang.ICallable _callBack;
	/// <summary>
	/// Live metadata from the caller; it is read every frame, and UpdateMapFrameworks also clears
	/// its finish-packet flag.
	/// </summary>
	protected LevelMetaDataV2 _levelMeta; //paras
	/// <summary>
	/// Countdown in seconds; while it is above zero the title is not rebuilt and the bounce is not
	/// ticked.
	/// </summary>
	protected float _newEffectTimeLeft;
	
	protected Transform[] _eventMark;
	protected Transform _hardCoinMark;//Map mark
	protected Bounce _bounce;
	protected GameObject _goodForEffect;
	
	//做底纹Local缓存 避免把服务器数据改了
	protected LevelMetaDataV2 _currentLevelMeta;
	
	/// <summary>
	/// Bar geometry read once from the prefab: the full middle scale, and the x positions of
	/// InnerRight when full and of InnerLeft when empty.
	/// </summary>
	private float mProgressBarFullScale;
	private float mProgressBarRightPositionMax;
	private float mProgressBarRightPositionMin;
	
	/// <summary>
	/// Static so it can be passed to the base constructor, where instance fields can't be used yet.
	/// </summary>
	[NonSerialized]
	protected static int ButtonSize = 96;
	
	/// <summary>
	/// Hands the view, its MapIcons child and a 96-by-96 size to the base, then looks up each child
	/// by name once. A missing EventMark or HardCoinMark only leaves a null slot, but a missing bar
	/// child throws, because Find returns null.
	/// </summary>
	public LevelButtonV2(Boo.Lang.ICallable callBack, LevelMetaDataV2 levelMeta, Transform buttonView)
		: base(buttonView, buttonView.Find("MapIcons"), ButtonSize, ButtonSize)
	{
		_callBack = callBack;
		_levelMeta = levelMeta;
		_buttonView = buttonView.gameObject;
		_bounce = new Bounce();
		_newEffectTimeLeft = 0;
		// Marks 1 to 3 stand for the finish packets; slot 0 stays empty.
		_eventMark = new Transform[4];
		for(int i = 1; i <= 3; i++)
			_eventMark[i] = buttonView.Find("EventMark" + i);
		_hardCoinMark = buttonView.Find("HardCoinMark");
		// The community bar runs from InnerLeft to where InnerRight stands when full.
		mProgressBarFullScale = buttonView.Find("CommunityLevelProgressBar/InnerMiddle").localScale.x;
		mProgressBarRightPositionMax = buttonView.Find("CommunityLevelProgressBar/InnerRight").localPosition.x;
		mProgressBarRightPositionMin = buttonView.Find("CommunityLevelProgressBar/InnerLeft").localPosition.x;
	}
	
	/// <summary>
	/// Picks the sheet by integer division, swaps in that sheet's cached material and reduces the
	/// index to a position within the sheet. The UVs are then computed from that material's texture
	/// size.
	/// </summary>
	public virtual void SetMapIconUv(int iconIndex)
	{
		int materialIndex = iconIndex / MapIconsPerSheet;
		// Division truncates toward zero, so -1 to -99 still map to sheet 0 and keep their index.
		// Only lower values skip the swap and use whatever material is already set.
		if(materialIndex >= 0)
		{
			// Each sheet is loaded from the asset bundle once and then reused by all buttons.
			if(!MapIconMaterials.ContainsKey(materialIndex))
				MapIconMaterials.Add(materialIndex, AssetBundleDataV2.LoadAsset("MenusV2/Map/MapIcons/MapIcons" + materialIndex) as Material);
			
			_buttonView.transform.Find("MapIcons").renderer.material = MapIconMaterials[materialIndex];
			iconIndex -= materialIndex * MapIconsPerSheet;
		}
		
		// Read after the swap so that the UVs match the sheet just assigned.
		int width = _buttonView.transform.Find("MapIcons").renderer.material.mainTexture.width;
		int height = _buttonView.transform.Find("MapIcons").renderer.material.mainTexture.height;
		
		(_buttonView.transform.Find("MapIcons").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.uv= 
			MapGeneralLogicDataV2.GetIconUVs(iconIndex, width, height);
	}
	
	//如果点击按钮还以增加针对关卡的处理逻辑
	public override void OnClick()
	{
		// The metadata is the callback's only argument, and its return value is discarded; without
		// a callback a click does nothing.
		if(_callBack != null)
		{
			object unUsed = _callBack.Call(new object[]{_levelMeta});
		}
	}
	
	public override void PlayClickSound()
	{
		// The sound plays only for buttons with a callback, and only while an object tagged
		// MainMenuTab exists.
		if(_callBack != null)
		{
			//play a click sound effect to support this click
			if((bool)GameObject.FindWithTag("MainMenuTab"))
				(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}
	
	private LevelMetaDataV2 GetanewLevelMetv2(LevelMetaDataV2 lm)
	{
		// Builds the snapshot that IsLevelChanged compares against, as a new object made from lm
		// rather than the same reference. Only community metadata on the community map keeps its
		// community type and progress; other community metadata becomes the plain base type.
		LevelMetaDataV2 result = null;
		
		if((lm as CommunityLevelMetaData) != null)
		{
			if(lm.GetMapType() == MapGeneralLogicDataV2.CommunityMap)
			{
				result = new CommunityLevelMetaData(lm);
				(result as CommunityLevelMetaData).SetProgress((lm as CommunityLevelMetaData).GetProgress());
			}else{
				result = new LevelMetaDataV2(lm);
			}
		}
		else
			result = new LevelMetaDataV2(lm);
		
		return result;
	}
	
	protected virtual bool IsLevelChanged()
	{
		// True on the first call, when there is no snapshot yet. After that, a change in community
		// progress returns true at once; otherwise each mode from 0 to mLevelModeNumber - 1 is
		// checked for a changed finish packet or finish count. No other metadata change triggers a
		// redraw.
		bool result = false;
		if(_currentLevelMeta == null)
			result = true;
		else
		{
			CommunityLevelMetaData c = _currentLevelMeta as CommunityLevelMetaData;
			CommunityLevelMetaData cNew = _levelMeta as CommunityLevelMetaData;
			// Both objects must be community metadata, so a snapshot built as the plain type skips
			// this check.
			if(c != null && cNew != null)
			{
				if(c.GetProgress() != cNew.GetProgress())
				{
					result = true;
					return result;
				}
			}
			
			for(int i = 0; i < MapGeneralLogicDataV2.mLevelModeNumber; i++)
			{
				if(_levelMeta.GetLevelFinishPacket(i) != _currentLevelMeta.GetLevelFinishPacket(i)
				|| _levelMeta.GetLevelFinishTimes(i) != _currentLevelMeta.GetLevelFinishTimes(i))
				{
					result = true;
					break;
				}
			}
		}
		
		return result; 
	}
	
	public override void ProcessInput()
	{
		LevelButtonV2 rButton = this;
		// The order matters: the redraw runs before the new snapshot is taken, so the next frame
		// compares against the state just drawn. The ring and the effect update on every frame
		// regardless.
		base.ProcessInput();
		
		if(IsLevelChanged())
		{
			UpdateMapFrameworks();
			
			_currentLevelMeta = rButton.GetanewLevelMetv2(_levelMeta);
		}
		
		UpdateIndicationRing();
		UpdateNewEffect();
	}
	
	// The icon frame shows whether the level can be entered yet.
	protected virtual void DrawDoneBorder()
	{
		// Exactly one of the two borders is visible; DrawUnopenBorder swaps them.
		_buttonView.transform.Find("DoneBorder").localScale = Vector3.one;
		_buttonView.transform.Find("UnopenBorder").localScale = Vector3.zero;
	}
	
	protected virtual void DrawUnopenBorder()
	{
		_buttonView.transform.Find("DoneBorder").localScale = Vector3.zero;
		_buttonView.transform.Find("UnopenBorder").localScale = Vector3.one;
	}
	
	public virtual void UpdateMapFrameworks()
	{
		// Redraws the parts of the button that depend on metadata: icon and border, a pop-in when
		// a finish packet arrived, the visible framework variant and titles, and the community
		// progress bar. ProcessInput calls it only when IsLevelChanged reports a change.
		LevelButtonV2 rButton = this;
		// The level counts as open when its normal mode is open or CountCoreProperty holds. Open
		// levels use the even icon slot and locked ones the next odd slot, so id 3 gives icon 4 or
		// 5.
		if(_levelMeta.IsModeOpen(MapGeneralLogicDataV2.mLevelModeNormal) 
		|| _levelMeta.CountCoreProperty(MapGeneralLogicDataV2.mLevelModeNormal))
		{
			SetMapIconUv((_levelMeta.GetLvMetaId() - 1) * 2);
			// A timed boss level that is open but still has a pending unlock span or start time
			// keeps the unopened border.
			if(_levelMeta.GetLevelType() == MapGeneralLogicDataV2.mBossLevelNormalActiveTime 
			&& _levelMeta.IsModeOpen(MapGeneralLogicDataV2.mLevelModeNormal) 
			&& (_levelMeta.GetNextUnlockTimeSpan() > TimeSpan.Zero || _levelMeta.GetNextUnlockStartDateTime() > DateTime.MinValue))
				DrawUnopenBorder();
			else
				DrawDoneBorder();
		}else{
			SetMapIconUv((_levelMeta.GetLvMetaId() - 1) * 2 + 1);
			DrawUnopenBorder();
		}
		
		// The flag is cleared on the live metadata, so the next redraw does not play the effect
		// again; PvE maps never play it.
		if(_levelMeta.HaveFinishPacket() && _levelMeta.GetMapType() != MapGeneralLogicDataV2.PvEMap)
		{
			_levelMeta.SetHaveFinishPacket(false);
			PlayNewEffect();
		}
		
		// Each branch sets all five framework variants. This first one shows only the third and
		// hides both titles.
		if(_levelMeta.IsModeOpen(MapGeneralLogicDataV2.mLevelModeHoll))
		{
			_buttonView.transform.Find("MapFrameworks").localScale = Vector3.zero;
			_buttonView.transform.Find("MapFrameworks2").localScale = Vector3.zero;
			_buttonView.transform.Find("MapFrameworks3").localScale = Vector3.one;
			_buttonView.transform.Find("MapFrameworks4").localScale = Vector3.zero;
			_buttonView.transform.Find("MapFrameworks5").localScale = Vector3.zero;
			_buttonView.transform.Find("TitleText").localScale = Vector3.zero;
			_buttonView.transform.Find("TitleTextBk").localScale = Vector3.zero;
		}
		else if((_levelMeta.IsModeOpen(MapGeneralLogicDataV2.mLevelModeHard) && _levelMeta.GetLevelType() < MapGeneralLogicDataV2.mBossLevelStart)
		|| (_levelMeta.IsModeOpen(MapGeneralLogicDataV2.mLevelModeNormal) && _levelMeta.GetLevelType() >= MapGeneralLogicDataV2.mBossLevelStart))
		{
			_buttonView.transform.Find("MapFrameworks").localScale = Vector3.zero;
			_buttonView.transform.Find("MapFrameworks3").localScale = Vector3.zero;
			if(_levelMeta.GetMapType() == MapGeneralLogicDataV2.CommunityMap)
			{
				_buttonView.transform.Find("MapFrameworks2").localScale = Vector3.zero;
				if(CommunityGeneralLogic.GetCommunityMapType() == CommunityGeneralLogicData.CategoryTwoId)
				{
					_buttonView.transform.Find("MapFrameworks5").localScale = Vector3.one;
					_buttonView.transform.Find("MapFrameworks4").localScale = Vector3.zero;
				}else{
					_buttonView.transform.Find("MapFrameworks4").localScale = Vector3.one;
					_buttonView.transform.Find("MapFrameworks5").localScale = Vector3.zero;
				}
			}else{
				_buttonView.transform.Find("MapFrameworks2").localScale = Vector3.one;
				_buttonView.transform.Find("MapFrameworks4").localScale = Vector3.zero;
				_buttonView.transform.Find("MapFrameworks5").localScale = Vector3.zero;
			}
			_buttonView.transform.Find("TitleText").localScale = Vector3.one * TitleTextScale;
			_buttonView.transform.Find("TitleTextBk").localScale = Vector3.one * TitleTextScale;
			if(_levelMeta.IsCanPlay())
				rButton.DrawBossLevelResult();
		}else{
			_buttonView.transform.Find("MapFrameworks").localScale = Vector3.one;
			_buttonView.transform.Find("MapFrameworks2").localScale = Vector3.zero;
			_buttonView.transform.Find("MapFrameworks3").localScale = Vector3.zero;
			_buttonView.transform.Find("MapFrameworks4").localScale = Vector3.zero;
			_buttonView.transform.Find("MapFrameworks5").localScale = Vector3.zero;
			_buttonView.transform.Find("TitleText").localScale = Vector3.one * TitleTextScale;
			_buttonView.transform.Find("TitleTextBk").localScale = Vector3.one * TitleTextScale;
		}
		
		//Draw Community left transform
		CommunityLevelMetaData lcm = _levelMeta as CommunityLevelMetaData;
		// The bar is shown, at 0.6 scale, only for community metadata whose normal mode is open.
		if(lcm != null && lcm.IsModeOpen(MapGeneralLogicDataV2.mLevelModeNormal))
		{
			_buttonView.transform.Find("CommunityLevelProgressBar").localScale = Vector3.one * 0.6f;
			// The ratio is capped at 1 so the bar never passes its full length. With InnerLeft at
			// -10, a full InnerRight at 30 and a ratio of 0.5, InnerRight moves to 10 and the
			// middle scale halves.
			float scorePercent = Mathf.Min(1, lcm.GetProgressRatio());
			//do the draw here
			float railToPosition = mProgressBarRightPositionMin 
				+ (mProgressBarRightPositionMax - mProgressBarRightPositionMin) * scorePercent;
			_buttonView.transform.Find("CommunityLevelProgressBar/InnerRight").localPosition 
				= new Vector3(railToPosition, 
				              _buttonView.transform.Find("CommunityLevelProgressBar/InnerRight").localPosition.y, 
				              _buttonView.transform.Find("CommunityLevelProgressBar/InnerRight").localPosition.z);
			
			float scale =  mProgressBarFullScale * scorePercent;
			_buttonView.transform.Find("CommunityLevelProgressBar/InnerMiddle").localScale 
				= new Vector3(scale,
				              _buttonView.transform.Find("CommunityLevelProgressBar/InnerMiddle").localScale.y, 
				              _buttonView.transform.Find("CommunityLevelProgressBar/InnerMiddle").localScale.z);
		}else{
			_buttonView.transform.Find("CommunityLevelProgressBar").localScale = Vector3.zero;
		}
	}
	
	//Draw the indication ring
	public virtual void UpdateIndicationRing()
	{
		// Only the mark whose index equals the current finish packet is shown; a packet of 0 or
		// above 3 hides all three.
		int i = 1;
		for(; i <= 3; i++)
			_eventMark[i].localScale = i != _levelMeta.GetLevelFinishPacket() ? 
									Vector3.zero
									: Vector3.one;
		
		string text = null;
		Color color = CommonMenuUIData.ColorOrange;
		bool showHardMode = true;
		// Time left until the next unlock; zero means nothing is pending.
		TimeSpan erasingTime = _levelMeta.GetNextUnlockTimeSpan();
		
		// While the new-level timer runs, the title is left as it was.
		if(_newEffectTimeLeft <= 0)
		{
			// #1 and #2 are placeholders in the localized strings; r is replaced by a #2 pattern
			// partway through the timed-boss branch.
			Regex r = new Regex("#1");
			// Regular levels with nothing pending show the remark without the hard-mode bracket.
			// Otherwise they show the countdown, in vermilion once it drops below
			// mNextDayLimitation seconds.
			if(_levelMeta.GetLevelType() < MapGeneralLogicDataV2.mBossLevelStart)
				if(erasingTime == TimeSpan.Zero)
				{
					text = _levelMeta.GetRemark();
					color = CommonMenuUIData.ColorOrange;
					showHardMode = false;
				}else{
					text = CommonMenuUIData.FormatRemainingTime(erasingTime);
					color = erasingTime.TotalSeconds >= MapGeneralLogicDataV2.mNextDayLimitation ? 
								CommonMenuUIData.ColorOrange : CommonMenuUIData.ColorVermilion;
					showHardMode = true;
				}
			else
			{
				if(_levelMeta.GetLevelType() == MapGeneralLogicDataV2.mBossLevelNormalActiveTime)
				{
					if(_levelMeta.IsModeOpen(MapGeneralLogicDataV2.mLevelModeNormal))
					{
						// With no pending span and no start time, the expired text is shown.
						// Otherwise #1 becomes the start hour and #2 the minute padded to two
						// digits, so 9:05 gives 9 and 05.
						if(erasingTime == TimeSpan.Zero && _levelMeta.GetNextUnlockStartDateTime() == DateTime.MinValue)
						{
							//active forbidden
							text = LocalizationGeneralLogicData.GetText(ExpiredLocalizationId);
						}else{
							text = LocalizationGeneralLogicData.GetText(RemainingTimeLocalizationId);
							if(r.IsMatch(text))
								text = r.Replace(text, string.Empty + _levelMeta.GetNextUnlockStartDateTime().Hour);
							r = new Regex("#2");
							if(r.IsMatch(text))
								text = r.Replace(text, (_levelMeta.GetNextUnlockStartDateTime().Minute < 10 ? "0" : string.Empty) + _levelMeta.GetNextUnlockStartDateTime().Minute);
						}
						color = CommonMenuUIData.ColorOrange;
						showHardMode = true;
					}else if(_levelMeta.CountCoreProperty(MapGeneralLogicDataV2.mLevelModeNormal))
					{
						text = LocalizationGeneralLogicData.GetText(ExpiredLocalizationId);
						color = CommonMenuUIData.ColorOrange;
						showHardMode = true;
					}else{
						text = CommonMenuUIData.FormatRemainingTime(erasingTime);
						color = erasingTime.TotalSeconds >= MapGeneralLogicDataV2.mNextDayLimitation ? 
								CommonMenuUIData.ColorOrange : CommonMenuUIData.ColorVermilion;
						showHardMode = true;
					}
				}
				else if(_levelMeta.GetLevelType() == MapGeneralLogicDataV2.mBossLevelCommunity)
				{
					CommunityLevelMetaData mCurMeta = _levelMeta as CommunityLevelMetaData;
					if(mCurMeta.IsModeOpen(MapGeneralLogicDataV2.mLevelModeNormal))
					{
						// Progress is kept in tenths of a percent, so 457 shows as 45.7%.
						text = LocalizationGeneralLogicData.GetText(ProgressLocalizationId) + (mCurMeta.GetProgress() / 10.0f).ToString("0.0") + "%";
						color = CommonMenuUIData.ColorOrange;
					}else if(mCurMeta.GetState() == GetCommunityLevelReadPacket.mCommunityActiveResultRaidTime){
						// In this state #1 becomes the formatted remaining time, coloured by the
						// same next-day threshold.
						text = LocalizationGeneralLogicData.GetText(ReadLocalizationId);
						TimeSpan ts = mCurMeta.GetRemainingTime();
						if(r.IsMatch(text))
							text = r.Replace(text, CommonMenuUIData.FormatRemainingTime(ts));
						color = ts.TotalSeconds >= MapGeneralLogicDataV2.mNextDayLimitation ? 
								CommonMenuUIData.ColorOrange : CommonMenuUIData.ColorVermilion;
					}
					showHardMode = true;
				}
				else if(_levelMeta.IsCanPlay())
				{
					text = _levelMeta.GetRemark();
					color = CommonMenuUIData.ColorOrange;
					showHardMode = true;
				}else if(_levelMeta.NeedShowReset())
				{
					//just for reset showing
					text = string.Empty;
					color = CommonMenuUIData.ColorOrange;
					showHardMode = true;
				}else{
					// Looks up the text id parsed from the remark and keeps only the last
					// space-separated word.
					string[] l = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(_levelMeta.GetRemark())).Split(" "[0]);
					text = l[l.Length - 1];
					
					//level notification
					if(_levelMeta.GetMapType() == MapGeneralLogicDataV2.PvEMap)
					{
						// On PvE maps #1 becomes the next run number, the finish count plus one.
						// Bingo maps prefix count and maximum on their own line, so 2 finishes of
						// 5 gives 3/5.
						if(r.IsMatch(text))
							text = r.Replace(text, string.Empty + (_levelMeta.GetLevelFinishTimes(MapGeneralLogicDataV2.mLevelModeNormal) + 1));
					}else if(_levelMeta.GetMapType() == MapGeneralLogicDataV2.BingoMap)
						text = "" + (_levelMeta.GetLevelFinishTimes(MapGeneralLogicDataV2.mLevelModeNormal) + 1) + "/" + _levelMeta.GetMaxRemainTime(MapGeneralLogicDataV2.mLevelModeNormal) + "\n" + text;
					
					color = CommonMenuUIData.ColorOrange;
					showHardMode = true;
				}
			}
			
			//show the text, if we need hard mode, we put it in the bracket
			CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("TitleText"), text, color, showHardMode);
			// The backing copy gets the same text in medium gray.
			CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("TitleTextBk"), text, CommonMenuUIData.ColorGrayMedium, showHardMode);
		}
	}
	
	public virtual void PlayNewEffect()
	{
		// Starts the pop-in. The timer delays the icon change, and once it expires UpdateNewEffect
		// begins ticking the bounce. The button is moved under a new pivot 60 units below it, and
		// the bounce animates the pivot rather than the button.
		_newEffectTimeLeft = NewEffectDuration;
		
		_goodForEffect = new GameObject();
		_goodForEffect.transform.position = _buttonView.transform.position 
			                              + new Vector3(0, -(EffectOffsetHeight / 2), 0);
		// The pivot takes the button's former parent, so that restoring the button later puts it
		// back at the same level of the hierarchy.
		_goodForEffect.transform.parent = _buttonView.transform.parent;
		
		_buttonView.transform.parent = _goodForEffect.transform;
		_bounce.Begin(_goodForEffect, BounceHeight, Vector3.zero, Vector3.one, BounceSpeed);
		if(GameObject.FindWithTag("MapPageManager") != null)
			(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).RefreshFGWithHoles();
	}
	
	public virtual void UpdateNewEffect()
	{
		// There are two phases. First the timer counts down by frame time, about six frames at 60
		// fps, and switches the icon at zero. After that, each frame ticks the bounce.
		if(_newEffectTimeLeft > 0)
		{
			_newEffectTimeLeft -= Time.deltaTime;
			if(_newEffectTimeLeft <= 0)
			{
				// When the timer expires, the icon is set to the even (open) slot.
				SetMapIconUv((_levelMeta.GetLvMetaId() - 1) * 2);
				_newEffectTimeLeft = 0;
			}
		}else{
			_bounce.Tick();
			// When the bounce ends, the button goes back to the pivot's parent and the pivot is
			// destroyed; without a pivot, nothing is restored.
			if(_bounce.IsEnded())
				if(_goodForEffect != null)
				{
					_buttonView.transform.parent = _goodForEffect.transform.parent;
					GameObject.Destroy(_goodForEffect);
				}
		}
	}
	
	//some effect helper function
	private void DrawBossLevelResult()
	{
		// Only InsideWorldMetaData carries stars; for other metadata the frameworks stay as
		// UpdateMapFrameworks set them.
		InsideWorldMetaData insideWorldMeta = _levelMeta as InsideWorldMetaData;
		if(insideWorldMeta == null)
			return;
		
		int mStarsCount = insideWorldMeta.GetStars();
		
		// No result hides the rank and shows the first framework. Otherwise every letter and frame
		// is reset and one is chosen: first star C, second B and third A, each in silver on the
		// first framework, or fourth S in gold on the second framework. Any other value leaves the
		// rank visible but empty.
		if(mStarsCount == LevelFinishPacket.mLevelFinishPacketNone)
		{
			_buttonView.transform.Find("RankIcon").localScale = Vector3.zero;
			_buttonView.transform.Find("MapFrameworks").localScale = Vector3.one;
			_buttonView.transform.Find("MapFrameworks2").localScale = Vector3.zero;
		}else{
			_buttonView.transform.Find("RankIcon").localScale = Vector3.one;
			_buttonView.transform.Find("RankIcon/A").localScale = Vector3.zero;
			_buttonView.transform.Find("RankIcon/B").localScale = Vector3.zero;
			_buttonView.transform.Find("RankIcon/C").localScale = Vector3.zero;
			_buttonView.transform.Find("RankIcon/S").localScale = Vector3.zero;
			_buttonView.transform.Find("RankIcon/SilverFrame").localScale = Vector3.zero;
			_buttonView.transform.Find("RankIcon/GoldFrame").localScale = Vector3.zero;
			
			if(mStarsCount == LevelFinishPacket.FirstStarIndex)
			{
				_buttonView.transform.Find("RankIcon/C").localScale = Vector3.one;
				_buttonView.transform.Find("RankIcon/SilverFrame").localScale = Vector3.one;
				_buttonView.transform.Find("MapFrameworks").localScale = Vector3.one;
				_buttonView.transform.Find("MapFrameworks2").localScale = Vector3.zero;
			}
			else if(mStarsCount == LevelFinishPacket.SecondStarIndex)
			{
				_buttonView.transform.Find("RankIcon/B").localScale = Vector3.one;
				_buttonView.transform.Find("RankIcon/SilverFrame").localScale = Vector3.one;
				_buttonView.transform.Find("MapFrameworks").localScale = Vector3.one;
				_buttonView.transform.Find("MapFrameworks2").localScale = Vector3.zero;
			}
			else if(mStarsCount == LevelFinishPacket.ThirdStarIndex)
			{
				_buttonView.transform.Find("RankIcon/A").localScale = Vector3.one;
				_buttonView.transform.Find("RankIcon/SilverFrame").localScale = Vector3.one;
				_buttonView.transform.Find("MapFrameworks").localScale = Vector3.one;
				_buttonView.transform.Find("MapFrameworks2").localScale = Vector3.zero;
			}
			else if(mStarsCount == LevelFinishPacket.FourthStarIndex)
			{
				_buttonView.transform.Find("RankIcon/S").localScale = Vector3.one;
				_buttonView.transform.Find("RankIcon/GoldFrame").localScale = Vector3.one;
				_buttonView.transform.Find("MapFrameworks").localScale = Vector3.zero;
				_buttonView.transform.Find("MapFrameworks2").localScale = Vector3.one;
			}
		}
	}
	
	public virtual void SelfClear()
	{
		// Unity's bool conversion is false for a missing or destroyed object, so that case skips
		// the destroy.
		if(_buttonView)
			GameObject.Destroy(_buttonView);
	}
	
	/// <summary>
	/// Left empty, so pressing gives no visual change; the only feedback is the click sound.
	/// </summary>
	protected override void ShowPressedVisual()
	{
	}
	
	protected override void ShowReleasedVisual()
	{
	}
	
	public virtual LevelMetaDataV2 GetLevelMeta()
	{
		// Returns the live metadata, not the snapshot.
		return _levelMeta;
	}
	
	public virtual Transform GetButtonTransform()
	{
		return _buttonView.transform;
	}
}
