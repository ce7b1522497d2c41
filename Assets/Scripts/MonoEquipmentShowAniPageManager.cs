/*
 * Plays a short reveal of a newly obtained item. Init builds either a player figure for role-kind
 * items or an equipment image for everything else, picks a flash particle and a caption index from
 * the item's data and the calling source, and parents both under this object at zero scale. Each
 * Update, while no blocking dialog is open, counts down the timer, pops the figure's scale three
 * times and stops the particle beams afterwards. It also spawns the caption once, and ends the
 * reveal when the timer expires or a touch ends.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoEquipmentShowAniPageManager : MonoBehaviour
{
	/// <summary>
	/// Source codes passed to Init as scanior; FROM_EVO_ANI keeps its default of 0.
	/// </summary>
	[NonSerialized]
	public static int FROM_GACHA_ANI = 1;

	[NonSerialized]
	public static int FROM_EVO_ANI;

	[NonSerialized]
	public static int FROM_LEVEL_END = 2;

	[NonSerialized]
	public static int FROM_VIP_AWARD = 3;

	/// <summary>
	/// Timing runs on _aniTimeLeft counting down from AniDuration: popping starts when it reaches
	/// PopStartTime (0.1 s in) and the caption appears at TextShowTime (1 s in).
	/// </summary>
	[NonSerialized]
	private static float AniDuration = 3.5f;

	[NonSerialized]
	private static float PopStartTime = 3.4f;

	[NonSerialized]
	private static float PopStepTime = 0.15f;

	/// <summary>
	/// Each repeat is one grow step plus one shrink step of PopStepTime, so three repeats take 6 ×
	/// 0.15 = 0.9 s.
	/// </summary>
	[NonSerialized]
	private static int PopRepeatCount = 3;

	[NonSerialized]
	private static float RolePopMaxScale = 2;

	[NonSerialized]
	private static float EquipPopMaxScale = 1.5f;

	[NonSerialized]
	private static float TextShowTime = 2.5f;

	[NonSerialized]
	private static Vector3 FigureScale = Vector3.one * 0.7f;

	[NonSerialized]
	private static int SpecialRoleCostumeId = 1059;

	private int _scanior;

	private float _aniTimeLeft;

	private float _ringTimeLeft;

	private float _popTimeLeft;

	private int _popTimesLeft;

	private bool _isPopUp;

	private float _popMaxScale;

	private int _equipmentID;

	private EquipmentMetaBase _equipBase;

	private EquipmentTitle _equipmentTitle;

	private Transform _equipFigureView;

	private Transform _textAniTrans;

	private int _textID;

	private GameObject _particleEffect;

	public virtual void Awake()
	{
	}

	public virtual void Init(int equipID, int scanior)
	{
		_scanior = scanior;
		// An equipID of 0 keeps the previously stored _equipmentID.
		if (equipID != 0)
		{
			_equipmentID = equipID;
		}
		_equipBase = new EquipmentMetaBase(_equipmentID, 1);
		if (_equipBase == null)
		{
			return;
		}
		if (_equipBase.GetTypeId() == EquipmentGeneralLogicData.SkipKindId)
		{
			int num = EquipmentGeneralLogic.NormalizeRoleId(_equipBase.GetMetaId());
			int[] weaponTypes = EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetWeaponLevels());
			// Role kind three always uses SpecialRoleCostumeId instead of the player's costume
			// level.
			int weaponType = EquipmentGeneralLogic.NormalizeRoleId((num != RoleGeneralLogicData.RoleKindThree) ? PlayerGeneralLogicV2.GetCostumeLevel() : SpecialRoleCostumeId);
			PlayerFigureV2 playerFigureV = new PlayerFigureV2(num, weaponTypes, weaponType);
			_equipFigureView = playerFigureV.GetTransform();
			_equipFigureView.position = new Vector3(0f, -200f, 20f);
			_particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NewRoleFlashParticle") as GameObject);
			// Roles at or below RoleKindOne leave _textID unchanged (0 on a fresh object), so
			// Update looks up "Inner/P000" rather than one of the five captions it hides.
			if (num > RoleGeneralLogicData.RoleKindOne)
			{
				_textID = 5;
			}
			_popMaxScale = RolePopMaxScale;
		}
		else
		{
			string empty = string.Empty;
			// The figure path uses the tertiary stat left-padded with zeros to three digits, e.g.
			// 7 becomes "007" and 42 becomes "042"; longer values are used as they are.
			empty = RuntimeServices.op_Addition(empty, _equipBase.GetTertiaryStat());
			while (empty.Length < 3)
			{
				empty = RuntimeServices.op_Addition("0", empty);
			}
			BaseFigure baseFigure = new BaseFigure(RuntimeServices.op_Addition("MenusV2/Equipment/AllEquipmentFigures/", empty));
			_equipFigureView = baseFigure.GetTransform();
			_equipFigureView.position = new Vector3(0f, 0f, 20f);
			// StatFour picks the tier: up to 2 gives L01 and caption 1, 3–4 gives L02 and caption
			// 2. Above 4, the evolution source splits at 5 (L03/caption 3, else L04/caption 4),
			// while the other three sources choose L04/caption 4 only when the item has sub items.
			int num2 = _equipBase.GetStatFour();
			int num3 = _scanior;
			if (num3 == FROM_EVO_ANI)
			{
				if (num2 <= 2)
				{
					_particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/EquipmentFlashParticleL01") as GameObject);
					_textID = 1;
				}
				else if (num2 <= 4)
				{
					_particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/EquipmentFlashParticleL02") as GameObject);
					_textID = 2;
				}
				else if (num2 <= 5)
				{
					_particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/EquipmentFlashParticleL03") as GameObject);
					_textID = 3;
				}
				else
				{
					_particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/EquipmentFlashParticleL04") as GameObject);
					_textID = 4;
				}
			}
			else if (num3 == FROM_GACHA_ANI || num3 == FROM_LEVEL_END || num3 == FROM_VIP_AWARD)
			{
				if (num2 <= 2)
				{
					_particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/EquipmentFlashParticleL01") as GameObject);
					_textID = 1;
				}
				else if (num2 <= 4)
				{
					_particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/EquipmentFlashParticleL02") as GameObject);
					_textID = 2;
				}
				else if (!EquipmentGeneralLogic.HasSubItems(_equipBase))
				{
					_particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/EquipmentFlashParticleL03") as GameObject);
					_textID = 3;
				}
				else
				{
					_particleEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/EquipmentFlashParticleL04") as GameObject);
					_textID = 4;
				}
			}
			_popMaxScale = EquipPopMaxScale;
		}
		// Zero scale keeps the figure invisible until the pop animation in Update grows it.
		_equipFigureView.localScale = Vector3.zero;
		_equipFigureView.parent = transform;
		_particleEffect.transform.position = _equipFigureView.position + new Vector3(0f, 0f, 40f);
		_particleEffect.transform.parent = transform;
		GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
		// The level end page, if present, is hidden behind the foreground here and restored in
		// Destroy.
		if ((bool)GameObject.FindWithTag("LevelEndPageManager"))
		{
			((MonoLevelEndPageManager)GameObject.FindWithTag("LevelEndPageManager").GetComponent(typeof(MonoLevelEndPageManager))).HideBehindFG();
		}
		if ((bool)GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.SoundIndex12);
		}
	}

	public virtual void Start()
	{
		_aniTimeLeft = AniDuration;
		_popTimesLeft = PopRepeatCount;
		_popTimeLeft = PopStepTime;
		_isPopUp = true;
	}

	public virtual void Update()
	{
		// Everything, the countdown included, is frozen while a connection, error or exception
		// alert dialog exists.
		if (!(GameObject.FindWithTag("ConnectionDialog") != null) && !(GameObject.FindWithTag("ErrorDialog") != null) && !(GameObject.FindWithTag("ExceptionAlertDialog") != null))
		{
			_aniTimeLeft -= Time.deltaTime;
			if (!(_aniTimeLeft > 0f))
			{
				Destroy();
			}
			// Only the most recent touch is checked; lifting that finger ends the reveal early.
			if (Input.touchCount != 0 && Input.GetTouch(Input.touchCount - 1).phase == TouchPhase.Ended)
			{
				Destroy();
			}
			if (!(_aniTimeLeft > PopStartTime) && _popTimesLeft > 0)
			{
				_popTimeLeft -= Time.deltaTime;
				if (!(_popTimeLeft <= 0f))
				{
					if (_isPopUp)
					{
						// The grow target falls with each repeat: with _popMaxScale 2 it is 2,
						// then 1.67, then 1.33; with 1.5 it is 1.5, 1.33, 1.17. The lerp factor
						// rises from near 0 to 1 over the step, easing the scale toward the
						// target.
						_equipFigureView.localScale = Vector3.Lerp(_equipFigureView.localScale, Vector3.one * ((_popMaxScale - 1f) * (float)_popTimesLeft / (float)PopRepeatCount + 1f), (PopStepTime - _popTimeLeft) / PopStepTime);
					}
					else
					{
						// The shrink target is _popMaxScale / EquipPopMaxScale: 1 for equipment, 2
						// / 1.5 ≈ 1.33 for role figures, where they rest after the last pop.
						_equipFigureView.localScale = Vector3.Lerp(_equipFigureView.localScale, Vector3.one * _popMaxScale / EquipPopMaxScale, (PopStepTime - _popTimeLeft) / PopStepTime);
					}
				}
				else
				{
					// A repeat is counted only after its shrink step, so _popTimesLeft falls once
					// per grow-shrink pair.
					if (!_isPopUp)
					{
						_popTimesLeft--;
					}
					_isPopUp = !_isPopUp;
					_popTimeLeft = PopStepTime;
				}
			}
			// Once popping is over, emission stops on the "Lightbeams" and "EclipseGlow" children
			// if they exist; this check repeats on every later frame.
			if (_popTimesLeft <= 0 && (bool)_particleEffect)
			{
				if ((bool)_particleEffect.transform.Find("Lightbeams"))
				{
					((Transform)_particleEffect.transform.Find("Lightbeams")).particleEmitter.emit = false;
				}
				if ((bool)_particleEffect.transform.Find("EclipseGlow"))
				{
					((Transform)_particleEffect.transform.Find("EclipseGlow")).particleEmitter.emit = false;
				}
			}
			// The null check on _textAniTrans makes the caption spawn only once, on the first
			// frame after 1 s has passed.
			if (!(_aniTimeLeft > TextShowTime) && _textAniTrans == null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/ShowNewTextAni")) as GameObject;
				gameObject.name = "RareTextAni";
				_textAniTrans = gameObject.transform;
				// All five captions are hidden first, then only the one named by _textID is shown,
				// e.g. _textID 3 shows "Inner/P003".
				_textAniTrans.Find("Inner/P001").localScale = Vector3.zero;
				_textAniTrans.Find("Inner/P002").localScale = Vector3.zero;
				_textAniTrans.Find("Inner/P003").localScale = Vector3.zero;
				_textAniTrans.Find("Inner/P004").localScale = Vector3.zero;
				_textAniTrans.Find("Inner/P005").localScale = Vector3.zero;
				Transform caption = _textAniTrans.Find(RuntimeServices.op_Addition("Inner/P00", _textID));
				if (caption != null)
				{
					caption.localScale = Vector3.one;
				}
				_textAniTrans.position = new Vector3(0f, -150f, _equipFigureView.position.z - 0.01f);
				_textAniTrans.transform.parent = transform;
			}
		}
	}

	public virtual void Destroy()
	{
		// Removes this object together with its child figure, particle and caption, then undoes
		// the level end page hiding done in Init.
		UnityEngine.Object.Destroy(gameObject);
		if ((bool)GameObject.FindWithTag("LevelEndPageManager"))
		{
			((MonoLevelEndPageManager)GameObject.FindWithTag("LevelEndPageManager").GetComponent(typeof(MonoLevelEndPageManager))).UnHideBehindFG();
		}
	}
}
