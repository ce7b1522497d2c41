/*
 * Builds a popup list of voice options for one role and lets the player pick one. Init must run
 * before Start, because Start reads the role to fetch the current choice, the option count and the
 * localized names. Start stacks one label per option above the CVButton and starts a grow-in
 * animation. A click highlights the chosen label, stores the choice and plays a rotating sample
 * clip. Destroy starts a shrink animation, and Update destroys the object once that animation
 * ends.
 */
using UnityEngine;

public class MonoCVSelection : MonoBehaviour
{
	// 語音選擇用
	private int _roleIID;
	/// <summary>
	/// Index of the highlighted voice. Start reads it from AudioGeneralLogicV2 and OnClickCallback
	/// updates it.
	/// </summary>
	private int _cvIndex;
	private int _cvCount;
	/// <summary>
	/// Indexed by voice index. Element 0 is the template label itself; every other element is a
	/// clone of it.
	/// </summary>
	private Transform[] _cvLabelTransforms;
	private Transform _baseTrans;
	/// <summary>
	/// Counts down from TIMER. While it is positive, Update interpolates the Base scale from
	/// _scaleFrom to _scaleTo.
	/// </summary>
	private float _timer;
	private Vector3 _scaleFrom;
	private Vector3 _scaleTo;
	
	/// <summary>
	/// Advanced before each playback, so after Init the first click plays the second entry, (0 + 1)
	/// % 29 = 1.
	/// </summary>
	private int _testSoundIx;
	private AudioSource _testSound;
	private GameObject _testSoundObject;
	
	/// <summary>
	/// Background height is BG_HEIGHT_PAD + LABEL_HEIGHT * count; for 3 voices that is 10 + 126 =
	/// 136.
	/// </summary>
	private static int LABEL_HEIGHT = 42;
	private static int BG_HEIGHT_PAD = 10;
	private static float TIMER = 0.1f;
	private static string[] _testSounds = { "004", "005", "006", "007", "008", "009", "010", "011", "012", "013", "014", "018", "020", "022", "023", "024", "025", "026", "027", "028", "029", "030", "032", "033", "034", "035", "035", "038", "040", };
	public virtual void Init(int roleIID) {
		_roleIID = roleIID;
		_testSoundIx = 0;
	}
	
	public virtual void Start() {
		_cvIndex = AudioGeneralLogicV2.GetCvIndex(_roleIID);
		int[] stringIIDs = MiscData.GetCVStringIIDsByRoleIID(_roleIID);
		_cvCount = MiscData.GetCVCountByRoleIID(_roleIID);
		_cvLabelTransforms = new Transform[_cvCount];
		
		UIRoot root = (UIRoot) transform.Find("UI Root (2D)").GetComponent(typeof(UIRoot));
		root.manualHeight = GlobalVars.GetScreenHeightForAspect();

		UIWidget widget = (UIWidget) transform.Find("UI Root (2D)/Camera/Anchor/Panel/Base/BG").GetComponent(typeof(UIWidget));
		widget.height = BG_HEIGHT_PAD + LABEL_HEIGHT * _cvCount;

		int i;

		Transform label = transform.Find("UI Root (2D)/Camera/Anchor/Panel/Base/Label");
		_baseTrans = transform.Find("UI Root (2D)/Camera/Anchor/Panel/Base");
		
		// Places Base at the CVButton's position, then raises it by 40 units.
		_baseTrans.localPosition = (GameObject.Find("CVButton").transform).position;
		float pos_y = _baseTrans.localPosition.y + 40;
		Vector3 pos = _baseTrans.localPosition;
		pos.y = pos_y;
		_baseTrans.localPosition = pos;
		
		// Runs from the last index down to 1, cloning the template and lifting each clone by
		// LABEL_HEIGHT * i, so i = 2 sits 84 units above it. With a single voice the loop does not
		// run and only the template is used.
		for (i = _cvCount - 1; i > 0; i--) {
			Transform nText = MonoBehaviour.Instantiate(label) as Transform;
			nText.parent = _baseTrans;
			nText.localPosition = label.localPosition;
			nText.localScale = Vector3.one;

			float l = nText.localPosition.y + LABEL_HEIGHT * i;
			Vector3 o = nText.localPosition;
			o.y = l;
			nText.localPosition = o;

			nText.name = "" + i;
			((UILabel) nText.GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(stringIIDs[i]);
			if (i == _cvIndex) ((UILabel) nText.GetComponent(typeof(UILabel))).color = CommonMenuUIData.ColorOrange;
			_cvLabelTransforms[i] = nText;
		}

		label.name = 0+"";
		((UILabel) label.GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(stringIIDs[0]);
		if (_cvIndex == 0) ((UILabel) label.GetComponent(typeof(UILabel))).color = CommonMenuUIData.ColorOrange;
		_cvLabelTransforms[0] = label;

		// Every label shares one callback, and OnClickCallback tells them apart by comparing
		// transforms.
		for (i = 0; i < _cvCount; i++)
			((UIClickableLabel) _cvLabelTransforms[i].GetComponent(typeof(UIClickableLabel))).SetOnClickCallback(new CompilerGenerated.GameObjectCallback(OnClickCallback));

		// Starts collapsed; Update grows it to full size over TIMER seconds.
		_baseTrans.localScale = _scaleFrom = Vector3.zero;
		_scaleTo = Vector3.one;
		_timer = TIMER;
	}
	
	void OnClickCallback(GameObject obj) {
		// Walks every label: the clicked one turns orange and becomes the stored choice, and all
		// others turn gray.
		for (int i = 0; i < _cvCount; i++) {
			UILabel l = null;
			if (_cvLabelTransforms[i] == obj.transform) {
				l = (UILabel) obj.GetComponent(typeof(UILabel));
				l.color = CommonMenuUIData.ColorOrange;
				_cvIndex = i;

				int ix=AudioGeneralLogicV2.SetCvIndex(_roleIID,_cvIndex);
				_testSoundIx = (_testSoundIx + 1) % _testSounds.Length;
				string n = _testSounds[_testSoundIx];

				// Stops and destroys any earlier sample before creating the next, so at most one
				// sample object exists. The asset path is the role and voice folder plus the
				// rotating clip name.
				if (!AudioGeneralLogicV2.IsCvMuted()) {

					if (_testSound && _testSound.isPlaying)	_testSound.Stop();
					if (_testSoundObject)	Destroy(_testSoundObject);
					
					_testSoundObject= MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.BuildSoundFolder(_roleIID, _cvIndex) + n)) as GameObject;
					_testSoundObject.transform.parent = transform;
					_testSound = (AudioSource) _testSoundObject.GetComponent(typeof(AudioSource));
					_testSound.loop = false;
					_testSound.Play();
				}
				
			} else {
				l = (UILabel) _cvLabelTransforms[i].GetComponent(typeof(UILabel));
				l.color = CommonMenuUIData.ColorGrayMedium;
			}
		}
	}
	
	public virtual void Update() {
		if (_timer <= 0) {
			return;
		}
		// t = (TIMER - _timer) / TIMER, so t is 0 at 0.1 s left and 0.5 at 0.05 s left. The final
		// snap below sets the exact end scale.
		_baseTrans.localScale = Vector3.Lerp(_scaleFrom, _scaleTo, (TIMER - _timer) / TIMER);
		_timer -= Time.deltaTime;
		if (_timer <= 0) {
			_timer = 0;
			_baseTrans.localScale = _scaleTo;
			// Only the closing animation, whose target is zero, removes the object.
			if (_scaleTo == Vector3.zero)
				Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Does not remove the object at once. It starts the shrink animation, which Update finishes by
	/// destroying the object, and it stops any playing sample.
	/// </summary>
	public virtual void Destroy() {
		_baseTrans.localScale = _scaleFrom = Vector3.one;
		_scaleTo = Vector3.zero;
		_timer = TIMER;
		
		if (_testSound) if (_testSound.isPlaying)	_testSound.Stop();
		if (_testSoundObject)	Destroy(_testSoundObject);
	}
}
