/*
 * Shows a sliding carousel of role detail pages for the unlocked roles, with left and right arrows
 * and a back button. Awake creates the controls, Init builds the role list and the first page, and
 * Start creates the Porter that moves pages. An arrow press closes any open CV selection, slides
 * the current page out to be destroyed and slides a new page in. Back tears everything down and
 * reopens the page named by the source value given to Init.
 */
using System;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MonoRoleBoxPageManager : MonoBehaviour
{
	/// <summary>
	/// Holds the source value passed to Init, which BackCallBack compares against FROM_EDIT_EQUIP
	/// and FROM_SETUP_PAGE.
	/// </summary>
	private int _scanior;

	private MachineArrowButton _leftArrow;

	private MachineArrowButton _rightArrow;

	private Porter _porter;

	/// <summary>
	/// Index into _roleIDList of the role currently shown.
	/// </summary>
	private int _currentIndex;

	private List<int> _roleIDList;

	private GameObject _rolePage;

	private BackButton _backButton;

	/// <summary>
	/// This field has no initializer, so this source value is 0.
	/// </summary>
	[NonSerialized]
	public static int FROM_EDIT_EQUIP;

	[NonSerialized]
	public static int FROM_SETUP_PAGE = 1;

	[NonSerialized]
	private static int SLIDE_DISTANCE = 1100;

	[NonSerialized]
	private static float SLIDE_DURATION = 0.5f;

	public virtual void Awake()
	{
		GameObject leftArrow = null;
		leftArrow = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/ArrowButton") as GameObject);
		((Renderer)((Component)leftArrow.transform.Find("ButtonDown")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		((Renderer)((Component)leftArrow.transform.Find("ButtonUp")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		leftArrow.transform.parent = transform;
		// The arrows sit 60 units in from each side at y = -70 and z = -0.05, drawn at 80% scale.
		leftArrow.transform.position = new Vector3((float)(-GlobalVars.GetScreenWidthForAspect() / 2 + 60), (float)(-70), -0.05f);
		leftArrow.transform.localScale = Vector3.one * 0.8f;
		leftArrow.name = "LeftArrow";
		_leftArrow = new MachineArrowButton(new ButtonCallback(LeftButtonCallBack), leftArrow.transform);
		_leftArrow.Activate();
		GameObject rightArrow = null;
		rightArrow = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/ArrowButton") as GameObject);
		((Renderer)((Component)rightArrow.transform.Find("ButtonDown")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		((Renderer)((Component)rightArrow.transform.Find("ButtonUp")).renderer).material = AssetBundleDataV2.LoadAsset("MenusV2/Machine/NewTopBtn/NewTopBtn") as Material;
		rightArrow.transform.parent = transform;
		rightArrow.transform.position = new Vector3((float)(GlobalVars.GetScreenWidthForAspect() / 2 - 60), (float)(-70), -0.05f);
		rightArrow.transform.localScale = Vector3.one * 0.8f;
		rightArrow.name = "RightArrow";
		_rightArrow = new MachineArrowButton(new ButtonCallback(RightButtonCallBack), rightArrow.transform);
		_rightArrow.Activate();
		// The back button is not parented to this object, so Destroy removes it explicitly.
		GameObject backObj = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(backObj.transform, new ButtonCallback(BackCallBack));
	}

	public virtual void Init(int scanior)
	{
		_scanior = scanior;
		_roleIDList = new List<int>();
		// Unlocked roles are listed in the fixed order one, two, three, and this order decides
		// which role each arrow steps to.
		if (RoleGeneralLogic.IsRoleUnlocked(RoleGeneralLogicData.RoleKindOne))
		{
			_roleIDList.Add(RoleGeneralLogicData.RoleKindOne);
		}
		if (RoleGeneralLogic.IsRoleUnlocked(RoleGeneralLogicData.RoleKindTwo))
		{
			_roleIDList.Add(RoleGeneralLogicData.RoleKindTwo);
		}
		if (RoleGeneralLogic.IsRoleUnlocked(RoleGeneralLogicData.RoleKindThree))
		{
			_roleIDList.Add(RoleGeneralLogicData.RoleKindThree);
		}
		// The page starts on the role that matches the normalized player role level. If that role
		// is not in the list, the index keeps its current value, which is 0 on a fresh page.
		int scanRoleID = EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetRoleLevel());
		for (int i = 0; i < _roleIDList.Count; i++)
		{
			if (_roleIDList[i] == scanRoleID)
			{
				_currentIndex = i;
				break;
			}
		}
		// At least one role must be unlocked, because with an empty list this indexing throws.
		_rolePage = CreateRolePage(_roleIDList[_currentIndex]);
		// With a single role there is nothing to cycle, so both arrows are deactivated.
		if (_roleIDList.Count == 1)
		{
			_leftArrow.Deactivate();
			_rightArrow.Deactivate();
		}
	}

	public virtual void Start()
	{
		// The Porter is created here rather than in Init; Unity runs Start before this object's
		// first Update.
		_porter = new Porter();
	}

	public virtual void Update()
	{
		// While a connection, error or exception dialog is open, slides and all input pause.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null)
		{
			return;
		}
		_porter.UpdateGoods();
		// The arrows and back button are ignored during a slide, which keeps the arrow handlers
		// from starting overlapping slides.
		if (!_porter.HasGoods())
		{
			if (_leftArrow != null)
			{
				_leftArrow.ProcessInput();
			}
			if (_rightArrow != null)
			{
				_rightArrow.ProcessInput();
			}
			if (_backButton != null)
			{
				_backButton.ProcessInput();
			}
		}
	}

	public virtual void Destroy()
	{
		Object.Destroy(gameObject);
		if (_backButton != null)
		{
			_backButton.DestroyButton();
			_backButton = null;
		}
		// Unity's bool conversion also treats a page that has already been destroyed as absent.
		if (_rolePage)
		{
			((MonoRoleDetailPageManager)_rolePage.GetComponent(typeof(MonoRoleDetailPageManager))).Destroy();
			_rolePage = null;
		}
		if (_porter != null)
		{
			_porter.FinishAllGoods();
			_porter = null;
		}
	}

	private GameObject CreateRolePage(int roleID)
	{
		GameObject roleDetailPageObj = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/RoleDetailPageManager") as GameObject);
		roleDetailPageObj.name = "RoleDetailPageManager";
		((MonoRoleDetailPageManager)roleDetailPageObj.GetComponent(typeof(MonoRoleDetailPageManager))).Init(roleID, MonoRoleDetailPageManager.FROM_SELECT_ROLE_TO_EQUIP);
		return roleDetailPageObj;
	}

	public virtual void LeftButtonCallBack()
	{
		// Any open CV selection is destroyed before the page changes.
		if ((bool)GameObject.Find("CVSelection"))
		{
			((MonoCVSelection)GameObject.Find("CVSelection").GetComponent(typeof(MonoCVSelection))).Destroy();
		}
		// The outgoing page slides 1100 units right and is queued with DestroyType. The index
		// wraps, so with 3 roles, 0 becomes (0 + 3 - 1) % 3 = 2.
		_porter.AddGoods(_rolePage, SLIDE_DURATION, _rolePage.transform.position + new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0), Porter.DestroyType);
		_currentIndex = (_currentIndex + _roleIDList.Count - 1) % _roleIDList.Count;
		_rolePage = CreateRolePage(_roleIDList[_currentIndex]);
		// The new page starts 1100 units left of where it was built and slides back into place.
		_rolePage.transform.position = ((Vector3)_rolePage.transform.position) - new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0);
		_porter.AddGoods(_rolePage, SLIDE_DURATION, _rolePage.transform.position + new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0), Porter.ArriveType);
	}

	public virtual void RightButtonCallBack()
	{
		if ((bool)GameObject.Find("CVSelection"))
		{
			((MonoCVSelection)GameObject.Find("CVSelection").GetComponent(typeof(MonoCVSelection))).Destroy();
		}
		_porter.AddGoods(_rolePage, SLIDE_DURATION, ((Vector3)_rolePage.transform.position) - new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0), Porter.DestroyType);
		// The index advances with wrap-around, so with 3 roles, 2 becomes 0; the new page then
		// enters from the right.
		_currentIndex = (_currentIndex + 1) % _roleIDList.Count;
		_rolePage = CreateRolePage(_roleIDList[_currentIndex]);
		_rolePage.transform.position = _rolePage.transform.position + new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0);
		_porter.AddGoods(_rolePage, SLIDE_DURATION, _rolePage.transform.position - new Vector3((float)SLIDE_DISTANCE, (float)0, (float)0), Porter.ArriveType);
	}

	public virtual void BackCallBack()
	{
		// Destroy runs first. _scanior is still readable afterwards because Destroy only removes
		// Unity objects, not this instance's fields.
		Destroy();
		int source = _scanior;
		if (source == FROM_EDIT_EQUIP)
		{
			// An existing edit team page found by name is reused; otherwise one is instantiated
			// and given that name so the Find below locates it.
			if (GameObject.Find("EquipmentEditTeamPageManager") == null)
			{
				Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager")).name = "EquipmentEditTeamPageManager";
			}
			((MonoEquipmentEditTeamPageManager)GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_TOP_TO_EDIT_TEAM);
		}
		else if (source == FROM_SETUP_PAGE)
		{
			// This branch only makes sure the setup page exists and does not initialise it.
			if (GameObject.Find("SetupPageManager") == null)
			{
				Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/SetupPageManager")).name = "SetupPageManager";
			}
		}
		else
		{
			// An unknown source throws after this page has already been torn down.
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
}
