/*
 * Runs the egg-machine reveal page, from a touch on the arrow to the hand-off to the next page.
 * Awake loads the background, and one of the two Init overloads must run before the first Update,
 * because Update reads the machine object it creates. Update is a small state machine driven by
 * _aniTimeLeft: it waits for a touch inside the arrow box, counts the egg animation down, starts
 * the particles, sounds and coin text part way through, and at zero hands over to a single or
 * chained equipment reveal. Once a reveal page exists, Update watches for it to finish and then
 * opens the detail page or returns to the machine page, each of which tears this page down through
 * Destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityScript.Lang;
[System.Serializable]
public class MonoEggMachineAniPageManager : MonoBehaviour
{
	/// <summary>
	/// Edges of the arrow's touch box as fractions of the screen, from 0 to 1. Update recomputes
	/// them every frame while waiting for a touch, and OnDrawGizmos draws them.
	/// </summary>
	private float _top;
	private float _bottom;
	private float _left;
	private float _right;
	[System.NonSerialized]
	private static float ArrowTouchRange = 80f;
	/// <summary>
	/// Holds -100 while waiting for the arrow touch. It is positive while the egg animation counts
	/// down. Once it reaches 0 or below, the countdown branch never runs again.
	/// </summary>
	private float _aniTimeLeft;
	[System.NonSerialized]
	private static float EggAniDuration = 3.5f;
	[System.NonSerialized]
	private static float ParticleStartTime = 2.8f;
	/// <summary>
	/// Set once a reveal page has been spawned. From then on Update watches for the reveal to
	/// finish instead of only running the egg flow.
	/// </summary>
	private bool _isNewEquipmentAniTimePlay;
	private GameObject _bg;
	private GameObject _eggMachine;
	/// <summary>
	/// Compared against the FROM_MACHINE_* values to pick the egg skin, the tier sound and the
	/// source passed to the next page. The sound and detail-page branches throw for any other
	/// value.
	/// </summary>
	private int _scanior;
	[System.NonSerialized]
	public static int FROM_MACHINE_LOW_LEVEL = 1;
	[System.NonSerialized]
	public static int FROM_MACHINE_MID_LEVEL = 2;
	[System.NonSerialized]
	public static int FROM_MACHINE_HIGH_LEVEL = 3;
	[System.NonSerialized]
	public static int FROM_MACHINE_VIP_LEVEL = 4;
	private int _equipID;
	private EquipmentMetaBase _equipBase;
	/// <summary>
	/// Kept so emission can be stopped on teardown. Both are null until the particles are spawned.
	/// </summary>
	private ParticleEmitter _eggParticleEmitter;
	private ParticleEmitter _eggParticlePlusEmitter;
	[System.NonSerialized]
	private static float CoinMoveTime = 1f;
	private Porter _porter;
	[System.NonSerialized]
	private static int ChainTitleTextId = 10050;
	/// <summary>
	/// Offsets for the chain result grid, five icons per row. For example, index 7 gives column 2
	/// and row 1, so the icon sits at (300, -150).
	/// </summary>
	[System.NonSerialized]
	private static int IconSpacingX = 150;
	[System.NonSerialized]
	private static int IconSpacingY = -150;
	/// <summary>
	/// Colour sets given to the ParticleAnimator's colorAnimation. GetParticleColors chooses which
	/// one to use.
	/// </summary>
	[System.NonSerialized]
	private static Color[] LowLevelColors = new Color[]{new Color(1f, 1f, 1f, 1f), new Color(0.22352941f, 0.44313726f, 0.011764706f, 0.8901961f), new Color(0.654902f, 0.7647059f, 0.27450982f, 0.39215687f), new Color(0.23137255f, 0.62352943f, 0.07450981f, 0.31764707f), new Color(0.87058824f, 1f, 0.57254905f, 0.23137255f)};
	[System.NonSerialized]
	private static Color[] MidLevelColors = new Color[]{new Color(1f, 1f, 1f, 1f), new Color(0.28235295f, 0.53333336f, 0.7490196f, 0.8901961f), new Color(0.21960784f, 0.34901962f, 0.80784315f, 0.39215687f), new Color(0.4117647f, 0.37254903f, 0.7647059f, 0.31764707f), new Color(0.4117647f, 0.81960785f, 0.9843137f, 0.23137255f)};
	[System.NonSerialized]
	private static Color[] HighLevelColors = new Color[]{new Color(1f, 1f, 1f, 1f), new Color(0.8666667f, 0.3137255f, 0.827451f, 0.8901961f), new Color(0.3764706f, 0.16078432f, 0.83137256f, 0.39215687f), new Color(0.4509804f, 0.37254903f, 0.7647059f, 0.31764707f), new Color(1f, 0.25882354f, 0.39607844f, 0.23137255f)};
	[System.NonSerialized]
	private static Color[] TopLevelColors = new Color[]{new Color(1f, 1f, 1f, 1f), new Color(1f, 0.9098039f, 0.35686275f, 1f), new Color(1f, 0.9019608f, 0.25490198f, 1f), new Color(1f, 0.27450982f, 0f, 0.49803922f), new Color(0.99215686f, 0.45882353f, 0.8901961f, 0f)};
	[System.NonSerialized]
	private static int SoftCoinAddTextId = 10618;
	/// <summary>
	/// Chain mode state. _isChainShowDone becomes true two seconds after the result grid appears,
	/// which enables the touch-to-return path in Update.
	/// </summary>
	private bool _isChain;
	private bool _isChainShowDone;
	private int[] _chainEquipIDs;
	private int _chainIndex;
	public MonoEggMachineAniPageManager()
	{
	}
	public virtual void Awake()
	{
		// Runs as soon as the page is instantiated, before Init. On the standard aspect category
		// only the background's y scale changes, to 1.3.
		_bg = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/MachineBG")));
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			float num = 1.3f;
			Vector3 vector = _bg.transform.localScale;
			float num2;
			vector.y = num2 = num;
			Vector3 vector2;
			_bg.transform.localScale = vector2 = vector;
		}
	}
	/// <summary>
	/// Single-draw entry. The equipment meta is looked up here once, and ShowEquipmentDetail and
	/// GetParticleColors read it later.
	/// </summary>
	public virtual void Init(int equipID, int scanior)
	{
		MonoEggMachineAniPageManager monoEggMachineAniPageManager = this;
		_scanior = scanior;
		_isChain = false;
		_equipID = equipID;
		_equipBase = EquipmentGeneralLogic.FindById(equipID);
		monoEggMachineAniPageManager.CreateEggMachine();
	}
	/// <summary>
	/// Chain entry. _equipBase is not set here: GetParticleColors walks _chainEquipIDs, and
	/// ShowChainEquipments loads each meta itself.
	/// </summary>
	public virtual void Init(int[] chainEquipIDs, int scanior)
	{
		MonoEggMachineAniPageManager monoEggMachineAniPageManager = this;
		_scanior = scanior;
		_isChain = true;
		_isChainShowDone = false;
		_chainIndex = 0;
		_chainEquipIDs = chainEquipIDs;
		monoEggMachineAniPageManager.CreateEggMachine();
	}
	private void CreateEggMachine()
	{
		_eggMachine = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachine")));
		// Only the high, mid and VIP tiers swap the Egg_Skin texture. The low tier, and any other
		// value, keeps the prefab's own skin.
		if (_scanior == FROM_MACHINE_HIGH_LEVEL)
		{
			_eggMachine.transform.Find("Egg_Skin").renderer.material.mainTexture = ((Texture2D)(AssetBundleDataV2.LoadAsset("MenusV2/Machine/HighEgg") as Texture2D));
		}
		else
		{
			if (_scanior == FROM_MACHINE_MID_LEVEL)
			{
				_eggMachine.transform.Find("Egg_Skin").renderer.material.mainTexture = ((Texture2D)(AssetBundleDataV2.LoadAsset("MenusV2/Machine/MidEgg") as Texture2D));
			}
			else
			{
				if (_scanior == FROM_MACHINE_VIP_LEVEL)
				{
					_eggMachine.transform.Find("Egg_Skin").renderer.material.mainTexture = ((Texture2D)(AssetBundleDataV2.LoadAsset("MenusV2/Machine/VIPEgg") as Texture2D));
				}
			}
		}
		// The Porter is created only once, so a second Init reuses the existing one.
		if (RuntimeServices.EqualityOperator(_porter, null))
		{
			_porter = new Porter();
		}
	}
	public virtual void Start()
	{
		// -100 is the waiting-for-touch sentinel that Update checks.
		_aniTimeLeft = -100f;
		_eggParticleEmitter = null;
		_eggParticlePlusEmitter = null;
	}
	public virtual void Update()
	{
		MonoEggMachineAniPageManager monoEggMachineAniPageManager = this;
		// While any of these dialogs is open the whole Update returns early, so the countdown, the
		// reveal checks and the Porter all pause.
		if (((Object)(GameObject.FindWithTag("ConnectionDialog"))) != ((Object)(null)) || ((Object)(GameObject.FindWithTag("ErrorDialog"))) != ((Object)(null)) || ((Object)(GameObject.FindWithTag("ExceptionAlertDialog"))) != ((Object)(null)))
		{
			return;
		}

		// Chain mode returns on the end of the latest touch, but only after the grid has been
		// shown. Single mode waits until the reveal page object no longer exists, then hides
		// GeneralFG and opens the detail page.
		if (_isNewEquipmentAniTimePlay)
		{
			if (_isChain)
			{
				if (_isChainShowDone)
				{
					if (Input.touchCount != 0)
					{
						if (Input.GetTouch(Input.touchCount - 1).phase == TouchPhase.Ended)
						{
							monoEggMachineAniPageManager.ReturnToMachinePage();
						}
					}
				}
			}
			else
			{
				if (((Object)(GameObject.FindWithTag("EquipmentShowAniPageManager"))) == ((Object)(null)))
				{
					if (((bool)(((Object)(GameObject.Find("GeneralFG"))))))
					{
						GameObject.Find("GeneralFG").transform.localScale = Vector3.zero;
					}
					monoEggMachineAniPageManager.ShowEquipmentDetail();
				}
			}
		}
		Vector2 vector;
		float num;
		float num2;
		// Waiting state. The arrow's world position is shifted by half the screen and divided by
		// the screen size. For example, with a height of 640 and the arrow at y = 0, top = (0 + 80
		// + 320) / 640 = 0.625 and bottom = (0 - 80 + 320) / 640 = 0.375.
		if (_aniTimeLeft == -100f)
		{
			_top = (_eggMachine.transform.Find("All/Arrow").position.y + ArrowTouchRange + GlobalVars.GetScreenHeightForAspect() / 2) / GlobalVars.GetScreenHeightForAspect();
			_bottom = (_eggMachine.transform.Find("All/Arrow").position.y - ArrowTouchRange + GlobalVars.GetScreenHeightForAspect() / 2) / GlobalVars.GetScreenHeightForAspect();
			_right = (_eggMachine.transform.Find("All/Arrow").position.x + ArrowTouchRange + GlobalVars.GetScreenWidthForAspect() / 2) / GlobalVars.GetScreenWidthForAspect();
			_left = (_eggMachine.transform.Find("All/Arrow").position.x - ArrowTouchRange + GlobalVars.GetScreenWidthForAspect() / 2) / GlobalVars.GetScreenWidthForAspect();
			// Any active touch in any phase counts. The touch point is normalised by the real
			// Screen size and tested against the box with inclusive edges.
			if (Input.touchCount != 0)
			{
				vector = TutorialManager.GetValidTouchPosition();
				num = vector.x / Screen.width;
				num2 = vector.y / Screen.height;
				if (!(num > _right) && !(num < _left) && !(num2 > _top) && !(num2 < _bottom))
				{
					monoEggMachineAniPageManager.PlayEggAnimation();
				}
			}
		}
		else
		{
			// Countdown state. It is skipped once the value is 0 or below, so the reveal starts
			// only once.
			if (!(_aniTimeLeft <= 0))
			{
				_aniTimeLeft -= Time.deltaTime;
				// The frame that crosses zero starts the reveal: a coroutine for a chain, a direct
				// call for a single draw.
				if (!(_aniTimeLeft > 0))
				{
					if (_isChain)
					{
						StartCoroutine(monoEggMachineAniPageManager.ShowChainEquipments(_chainEquipIDs));
					}
					else
					{
						monoEggMachineAniPageManager.ShowSingleEquipment(_equipID);
					}
				}
				else
				{
					// The null check on _eggParticleEmitter makes this block a one-time spawn from
					// the first frame at or below ParticleStartTime.
					if (!(_aniTimeLeft > ParticleStartTime))
					{
						if (_eggParticleEmitter == null)
						{
							GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate((AssetBundleDataV2.LoadAsset("Effect/PureParticle/EggMachineAniParticle") as GameObject));
							// The particles sit 75 units below and 50 units in front of the egg
							// machine.
							gameObject.transform.position = _eggMachine.transform.position + new Vector3(0f, -75f, -50f);
							((Renderer)(gameObject.renderer)).materials[0].renderQueue = ParticleData.fim;
							_eggParticleEmitter = gameObject.particleEmitter;
							((ParticleAnimator)((ParticleAnimator)gameObject.GetComponent(typeof(ParticleAnimator)))).colorAnimation = monoEggMachineAniPageManager.GetParticleColors();
							// GetParticleColors returns the static TopLevelColors array itself for
							// the top tier, so this comparison picks out that tier and adds the
							// extra "Plus" emitter at the same position.
							if (RuntimeServices.op_Equality((System.Array)monoEggMachineAniPageManager.GetParticleColors(), (System.Array)TopLevelColors))
							{
								GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate((AssetBundleDataV2.LoadAsset("Effect/PureParticle/EggMachineAniParticlePlus") as GameObject));
								gameObject2.transform.position = gameObject.transform.position;
								((Renderer)(gameObject2.renderer)).materials[0].renderQueue = ParticleData.fim;
								_eggParticlePlusEmitter = gameObject2.particleEmitter;
							}
							// Sound 7 always plays, followed by one sound per tier. The throw for
							// an unknown _scanior is reached only when a MainMenuTab exists.
							if (((bool)(((Object)(GameObject.FindWithTag("MainMenuTab"))))))
							{
								((MonoMainMenuTab)((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.SoundIndex7);
								int num3 = _scanior;
								if (num3 == FROM_MACHINE_LOW_LEVEL)
								{
									((MonoMainMenuTab)((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.SoundIndex25);
								}
								else
								{
									if (num3 == FROM_MACHINE_MID_LEVEL)
									{
										((MonoMainMenuTab)((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.SoundIndex26);
									}
									else
									{
										if (num3 == FROM_MACHINE_HIGH_LEVEL)
										{
											((MonoMainMenuTab)((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.SoundIndex27);
										}
										else
										{
											if (num3 == FROM_MACHINE_VIP_LEVEL)
											{
												((MonoMainMenuTab)((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.SoundIndex28);
											}
											else
											{
												throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
											}
										}
									}
								}
							}
							// The coin text appears in the same frame as the particles, while _bg
							// still exists for its z position.
							monoEggMachineAniPageManager.ShowSoftCoinAdd();
						}
					}
				}
			}
		}
		// Advances any coin text still moving every frame, including after the reveal has started.
		if (_porter != null)
		{
			_porter.UpdateGoods();
		}
	}
	/// <summary>
	/// Hides the arrow by scaling it to zero and starts the countdown. Setting _aniTimeLeft takes
	/// Update out of the waiting branch from the next frame.
	/// </summary>
	private void PlayEggAnimation()
	{
		if (((bool)(((Object)(GameObject.FindWithTag("MainMenuTab"))))))
		{
			((MonoMainMenuTab)((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.SoundIndex8);
		}
		((Transform)(_eggMachine.transform.Find("All/Arrow"))).localScale = Vector3.zero;
		bool flag = _eggMachine.animation.Play("EggAni");
		_aniTimeLeft = EggAniDuration;
	}
	public virtual void OnDrawGizmos()
	{
		// Inverts the normalisation in Update (world = fraction * size - size / 2) and draws the
		// touch box as four red lines, only when this global flag is on.
		if (GlobalVars.IsSignatureLogEnabled)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawLine(new Vector3(_left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f), new Vector3(_right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f));
			Gizmos.DrawLine(new Vector3(_left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _bottom * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f), new Vector3(_right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _bottom * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f));
			Gizmos.DrawLine(new Vector3(_left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f), new Vector3(_left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _bottom * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f));
			Gizmos.DrawLine(new Vector3(_right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f), new Vector3(_right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _bottom * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f));
		}
	}
	/// <summary>
	/// Full teardown: stops emission without destroying the particle objects, destroys the machine
	/// and background, finishes the Porter's goods, then destroys this page's own object. Unity
	/// defers these destroys to the end of the frame, so callers can keep running code afterwards.
	/// </summary>
	public virtual void Destroy()
	{
		if (((bool)(((Object)(_eggParticleEmitter)))))
		{
			_eggParticleEmitter.emit = false;
		}
		if (((bool)(((Object)(_eggParticlePlusEmitter)))))
		{
			_eggParticlePlusEmitter.emit = false;
		}
		if (((bool)(((Object)(_eggMachine)))))
		{
			UnityEngine.Object.Destroy(_eggMachine);
		}
		if (((bool)(((Object)(_bg)))))
		{
			UnityEngine.Object.Destroy(_bg);
		}
		if (_porter != null)
		{
			_porter.FinishAllGoods();
			_porter = null;
		}
		UnityEngine.Object.Destroy(((Component)(this)).gameObject);
	}
	private void ShowEquipmentDetail()
	{
		// Teardown comes first. Because the destroys are deferred, the rest of this method still
		// runs in the same frame.
		Destroy();
		// Equipment of SkipKindId opens the role detail page with the meta id minus 4000. Every
		// other type opens the equipment detail page with _equipID.
		if (_equipBase.GetTypeId() == EquipmentGeneralLogicData.SkipKindId)
		{
			// The target page is instantiated only if none exists, then found again by tag so its
			// Init is called.
			if (((Object)(GameObject.FindWithTag("RoleDetailPageManager"))) == ((Object)(null)))
			{
				((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/RoleDetailPageManager"))).name = "RoleDetailPageManager";
			}
			int num = _scanior;
			if (num == FROM_MACHINE_LOW_LEVEL)
			{
				((MonoRoleDetailPageManager)((MonoRoleDetailPageManager)GameObject.FindWithTag("RoleDetailPageManager").GetComponent(typeof(MonoRoleDetailPageManager)))).Init(_equipBase.GetMetaId() - 4000, MonoRoleDetailPageManager.FROM_MACHINE_LOW_LEVEL);
			}
			else
			{
				if (num == FROM_MACHINE_MID_LEVEL)
				{
					((MonoRoleDetailPageManager)((MonoRoleDetailPageManager)GameObject.FindWithTag("RoleDetailPageManager").GetComponent(typeof(MonoRoleDetailPageManager)))).Init(_equipBase.GetMetaId() - 4000, MonoRoleDetailPageManager.FROM_MACHINE_MID_LEVEL);
				}
				else
				{
					if (num == FROM_MACHINE_HIGH_LEVEL)
					{
						((MonoRoleDetailPageManager)((MonoRoleDetailPageManager)GameObject.FindWithTag("RoleDetailPageManager").GetComponent(typeof(MonoRoleDetailPageManager)))).Init(_equipBase.GetMetaId() - 4000, MonoRoleDetailPageManager.FROM_MACHINE_HIGH_LEVEL);
					}
					else
					{
						if (num == FROM_MACHINE_VIP_LEVEL)
						{
							((MonoRoleDetailPageManager)((MonoRoleDetailPageManager)GameObject.FindWithTag("RoleDetailPageManager").GetComponent(typeof(MonoRoleDetailPageManager)))).Init(_equipBase.GetMetaId() - 4000, MonoRoleDetailPageManager.FROM_MACHINE_VIP_LEVEL);
						}
						else
						{
							throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
						}
					}
				}
			}
		}
		else
		{
			if (((Object)(GameObject.FindWithTag("EquipmentDetailPageManager"))) == ((Object)(null)))
			{
				((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"))).name = "EquipmentDetailPageManager";
			}
			int num2 = _scanior;
			if (num2 == FROM_MACHINE_LOW_LEVEL)
			{
				((MonoEquipmentDetailPageManager)((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)))).Init(0, 0, _equipID, MonoEquipmentDetailPageManager.FROM_MACHINE_LOW_LEVEL);
			}
			else
			{
				if (num2 == FROM_MACHINE_MID_LEVEL)
				{
					((MonoEquipmentDetailPageManager)((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)))).Init(0, 0, _equipID, MonoEquipmentDetailPageManager.FROM_MACHINE_MID_LEVEL);
				}
				else
				{
					if (num2 == FROM_MACHINE_HIGH_LEVEL)
					{
						((MonoEquipmentDetailPageManager)((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)))).Init(0, 0, _equipID, MonoEquipmentDetailPageManager.FROM_MACHINE_HIGH_LEVEL);
					}
					else
					{
						if (num2 == FROM_MACHINE_VIP_LEVEL)
						{
							((MonoEquipmentDetailPageManager)((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)))).Init(0, 0, _equipID, MonoEquipmentDetailPageManager.FROM_MACHINE_VIP_LEVEL);
						}
						else
						{
							throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Hides GeneralFG, tears the page down and makes sure a machine page exists. _scanior is only
	/// checked for being one of the four tiers, because MonoMachinePageManager.Init takes no
	/// arguments.
	/// </summary>
	private void ReturnToMachinePage()
	{
		if (((bool)(((Object)(GameObject.Find("GeneralFG"))))))
		{
			GameObject.Find("GeneralFG").transform.localScale = Vector3.zero;
		}
		Destroy();
		if (((Object)(GameObject.FindWithTag("MachinePageManager"))) == ((Object)(null)))
		{
			((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/MachinePageManager"))).name = "MachinePageManager";
		}
		int num = _scanior;
		if (num == FROM_MACHINE_LOW_LEVEL || num == FROM_MACHINE_MID_LEVEL || num == FROM_MACHINE_HIGH_LEVEL || num == FROM_MACHINE_VIP_LEVEL)
		{
			((MonoMachinePageManager)((MonoMachinePageManager)GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager)))).Init();
		}
		else
		{
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	/// <summary>
	/// Clears the egg visuals but keeps this object, because Update must keep running to watch the
	/// reveal page. _isNewEquipmentAniTimePlay is set only when this call spawns the reveal.
	/// </summary>
	private void ShowSingleEquipment(int closeEggMachineID)
	{
		MonoEggMachineAniPageManager monoEggMachineAniPageManager = this;
		if (((bool)(((Object)(_eggParticleEmitter)))))
		{
			_eggParticleEmitter.emit = false;
		}
		if (((bool)(((Object)(_eggParticlePlusEmitter)))))
		{
			_eggParticlePlusEmitter.emit = false;
		}
		if (((bool)(((Object)(_eggMachine)))))
		{
			UnityEngine.Object.Destroy(_eggMachine);
		}
		if (((bool)(((Object)(_bg)))))
		{
			UnityEngine.Object.Destroy(_bg);
		}
		if (((Object)(GameObject.FindWithTag("EquipmentShowAniPageManager"))) == ((Object)(null)))
		{
			((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentShowAniPageManager"))).name = "EquipmentShowAniPageManager";
			((MonoEquipmentShowAniPageManager)((MonoEquipmentShowAniPageManager)GameObject.FindWithTag("EquipmentShowAniPageManager").GetComponent(typeof(MonoEquipmentShowAniPageManager)))).Init(_equipBase.GetMetaId(), MonoEquipmentShowAniPageManager.FROM_GACHA_ANI);
			_isNewEquipmentAniTimePlay = true;
		}
		monoEggMachineAniPageManager.HideSoftCoinAdd();
	}
	/// <summary>
	/// Runs the chain reveal as a coroutine. It clears the egg visuals and stops at once if a
	/// reveal page already exists. Otherwise it shows each draw in turn, then a grid of all icons,
	/// and finally returns either on a touch or after a timeout.
	/// </summary>
	private IEnumerator ShowChainEquipments(int[] equipIDs)
	{
		if (((bool)(((Object)(_eggParticleEmitter)))))
		{
			_eggParticleEmitter.emit = false;
		}
		if (((bool)(((Object)(_eggParticlePlusEmitter)))))
		{
			_eggParticlePlusEmitter.emit = false;
		}
		if (((bool)(((Object)(_eggMachine)))))
		{
			UnityEngine.Object.Destroy(_eggMachine);
		}
		if (((bool)(((Object)(_bg)))))
		{
			UnityEngine.Object.Destroy(_bg);
		}
		HideSoftCoinAdd();

		if (((Object)(GameObject.FindWithTag("EquipmentShowAniPageManager"))) != ((Object)(null)))
		{
			yield break;
		}
		// Set before the loop, so Update's chain branch starts checking _isChainShowDone.
		_isNewEquipmentAniTimePlay = true;
		// Each draw gets its own reveal page, and the loop waits one frame at a time until that
		// page is gone before spawning the next one.
		for (int index = 0; index < ((System.Array)_chainEquipIDs).Length; index++)
		{
			_equipBase = EquipmentGeneralLogic.FindById(_chainEquipIDs[index]);
			((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentShowAniPageManager"))).name = "EquipmentShowAniPageManager";
			((MonoEquipmentShowAniPageManager)((MonoEquipmentShowAniPageManager)GameObject.FindWithTag("EquipmentShowAniPageManager").GetComponent(typeof(MonoEquipmentShowAniPageManager)))).Init(_equipBase.GetMetaId(), MonoEquipmentShowAniPageManager.FROM_GACHA_ANI);
			while (((Object)(GameObject.FindWithTag("EquipmentShowAniPageManager"))) != ((Object)(null)))
			{
				yield return null;
			}
		}
		// Result icons, the title and the flash effect are all placed under this child anchor.
		Transform frameAnchor = transform.Find("EquipmentFrameAnchor");
		System.Collections.Generic.List<EquipmentOnlyIconFrame> iconFrames = new System.Collections.Generic.List<EquipmentOnlyIconFrame>();
		for (int index = 0; index < ((System.Array)_chainEquipIDs).Length; index++)
		{
			// Five icons per row: index 12 gives column 2 and row 2.
			int column = index % 5;
			int row = index / 5;
			_equipBase = EquipmentGeneralLogic.FindById(_chainEquipIDs[index]);
			// Each icon frame is built without a callback, from the meta id, effective level and
			// star of that draw.
			iconFrames.Add(new EquipmentOnlyIconFrame((Boo.Lang.ICallable)null, _equipBase.GetMetaId(), _equipBase.GetEffectiveLevel(), _equipBase.GetStar()));
			iconFrames[index].GetTransform().parent = frameAnchor;
			iconFrames[index].GetTransform().localPosition = new Vector3((float)(column * IconSpacingX), (float)(row * IconSpacingY), 0f);
			iconFrames[index].RefreshIcon();
		}
		CommonMenuUIData.SetTextById(transform.Find("EquipmentText"), ChainTitleTextId, CommonMenuUIData.ColorOrange, true);
		((Transform)(transform.Find("EquipmentText"))).localScale = Vector3.one * 8;
		GameObject flashEffect = (GameObject)UnityEngine.Object.Instantiate((AssetBundleDataV2.LoadAsset("Effect/PureParticle/NewEquipmentFlashParticle") as GameObject));
		flashEffect.transform.parent = frameAnchor;
		flashEffect.transform.localPosition = new Vector3(300f, -50f, 15f);
		// After two seconds a touch may end the page, and the beam and glow emitters are stopped
		// if present. After three more seconds the page returns by itself. If a touch returns
		// first, destroying this object also stops this coroutine.
		yield return new WaitForSeconds(2f);
		_isChainShowDone = true;
		if (((bool)(((Object)(flashEffect.transform.Find("Lightbeams"))))))
		{
			flashEffect.transform.Find("Lightbeams").particleEmitter.emit = false;
		}
		if (((bool)(((Object)(flashEffect.transform.Find("EclipseGlow"))))))
		{
			flashEffect.transform.Find("EclipseGlow").particleEmitter.emit = false;
		}
		yield return new WaitForSeconds(3f);
		ReturnToMachinePage();
	}
	/// <summary>
	/// Runs only when a PlayerProps object exists and it is holding soft coins for the draw. The
	/// shown amount is the current coin count minus the value UnHoldSoftCoinForGacha returns: 1200
	/// and 1000 give "200", written in place of "#1".
	/// </summary>
	private void ShowSoftCoinAdd()
	{
		GameObject gameObject = GameObject.FindWithTag("PlayerProps");
		if (((bool)(((Object)(gameObject)))))
		{
			if (((MonoPlayerProps)((MonoPlayerProps)gameObject.GetComponent(typeof(MonoPlayerProps)))).IsHoldSoftCoinForGacha())
			{
				int num = PlayerGeneralLogicV2.GetSoftCoins();
				int num2 = ((MonoPlayerProps)((MonoPlayerProps)gameObject.GetComponent(typeof(MonoPlayerProps)))).UnHoldSoftCoinForGacha();
				string text = LocalizationGeneralLogicData.GetText(SoftCoinAddTextId);
				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("#1");
				if (regex.IsMatch(text))
				{
					text = regex.Replace(text, RuntimeServices.op_Addition(string.Empty, (object)(num - num2)));
				}
				CommonMenuUIData.SetTextWithFont(((Transform)(transform.Find("SoftCoinAddForGachaText/Text"))), text, CommonMenuUIData.ColorOrange, true);
				((Transform)(transform.Find("SoftCoinAddForGachaText"))).localScale = Vector3.one;
				// The text starts at (W/2 + 193, H/2 - 175), one unit in front of the background
				// on z. The Porter then moves it to the mirrored x, W/2 - 193, over CoinMoveTime.
				float num3 = GlobalVars.GetScreenWidthForAspect() / 2 + 193;
				float num4 = GlobalVars.GetScreenHeightForAspect() / 2 - 175;
				Vector3 vec = new Vector3(num3, num4, _bg.transform.position.z - 1);
				float num5 = GlobalVars.GetScreenWidthForAspect() / 2 - 193;
				float num6 = GlobalVars.GetScreenHeightForAspect() / 2 - 175;
				Vector3 vec2 = new Vector3(num5, num6, _bg.transform.position.z - 1);
				((Transform)(transform.Find("SoftCoinAddForGachaText"))).position = vec;
				_porter.AddGoods(((Transform)(transform.Find("SoftCoinAddForGachaText"))).gameObject, CoinMoveTime, vec2, Porter.ArriveType);
			}
		}
	}
	/// <summary>
	/// Hides the coin text by scaling it to zero and leaves it in the scene.
	/// </summary>
	private void HideSoftCoinAdd()
	{
		((Transform)(transform.Find("SoftCoinAddForGachaText"))).localScale = Vector3.zero;
	}
	/// <summary>
	/// Picks the particle colours by tier. A SkipKindId item, or one with GetStatFour above 4 that
	/// has sub items, gives TopLevelColors. Otherwise the stat picks the set: 2 or less is low, 3
	/// to 4 is mid, above 4 is high.
	/// </summary>
	private Color[] GetParticleColors()
	{
		int num = 0;
		Color[] result;
		if (!_isChain)
		{
			if (_equipBase.GetTypeId() == EquipmentGeneralLogicData.SkipKindId || _equipBase.GetStatFour() > 4 && EquipmentGeneralLogic.HasSubItems(_equipBase))
			{
				return TopLevelColors;
			}
			num = _equipBase.GetStatFour();
		}
		else
		{
			// In chain mode any qualifying item gives the top set at once. Otherwise the highest
			// stat in the chain decides, so stats 1, 3 and 2 give MidLevelColors. An empty chain
			// leaves 0, which gives LowLevelColors.
			int num2 = 0;
			while (num2 < UnityScript.Lang.Extensions.get_length(_chainEquipIDs))
			{
				EquipmentMetaBase equipmentMetaBase = EquipmentGeneralLogic.FindById(_chainEquipIDs[num2]);
				if (equipmentMetaBase.GetTypeId() == EquipmentGeneralLogicData.SkipKindId || equipmentMetaBase.GetStatFour() > 4 && EquipmentGeneralLogic.HasSubItems(equipmentMetaBase))
				{
					return TopLevelColors;
				}
				num = Mathf.Max(num, equipmentMetaBase.GetStatFour());
				num2++;
			}
		}
		result = ((num <= 2) ? LowLevelColors : ((num <= 4) ? MidLevelColors : HighLevelColors));
		return result;
	}
}
