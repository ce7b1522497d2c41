/*
 * A scale-tweened confirm dialog wired through inspector-assigned labels and buttons. Start makes
 * it grow from zero to full size over _tweenDuration. Destroy shrinks it back and removes the
 * GameObject shortly after. Init sets the labels and click handlers. Only an OK callback is
 * stored; a click runs the stored callback, if any, before closing.
 */
using UnityEngine;

[System.Serializable]
public class MonoGeneralDoubleButtonDialogV3 : MonoDialogBase
{
	public GameObject _okButton;
	
	public GameObject _cancelButton;
	
	public UILabel _labelTitle;
	
	public UILabel _labelLeftBtn;
	
	public UILabel _labelRightBtn;
	
	public UIMultiLineLabel _labelContent;
	
	private float _tweenDuration;
	
	private Boo.Lang.ICallable _okCallBack;
	
	private Boo.Lang.ICallable _cancelCallBack;
	
	public MonoGeneralDoubleButtonDialogV3()
	{
		// Length in seconds of both the open and the close tween.
		_tweenDuration = 0.2f;
	}
	
	public override void Start()
	{
		TweenScale script = TweenScale.Begin(this.gameObject, _tweenDuration, new Vector3(0f, 0f, 0f));
		script.from = new Vector3(0f, 0f, 0f);
		script.to = new Vector3(1f, 1f, 1f);
		// Scale is forced to zero at once, so the dialog does not show at full size before the
		// tween's first update.
		this.transform.localScale = new Vector3(0f, 0f, 0f);
	}
	
	public virtual void Init(string title, string desc, Boo.Lang.ICallable okCallback)
	{
		// The button captions come from fixed text IDs. The title and body come from the caller.
		_labelLeftBtn.text = LocalizationGeneralLogicData.GetText((int)(10006));
		_labelRightBtn.text = LocalizationGeneralLogicData.GetText((int)(10012));
		_labelTitle.text = title;
		_labelContent._text = desc;
		UIEventListener.Get(_okButton).onClick = new UIEventListener.VoidDelegate(OKCallBack);
		UIEventListener.Get(_cancelButton).onClick = new UIEventListener.VoidDelegate(CancelCallBack);
		_okCallBack = okCallback;
	}
	
	public virtual void OKCallBack(GameObject go)
	{
		if (_okCallBack != null)
		{
			_okCallBack.Call(new object[0]);
		}
		Destroy();
	}
	
	public virtual void CancelCallBack(GameObject go)
	{
		if (_cancelCallBack != null)
		{
			_cancelCallBack.Call(new object[0]);
		}
		Destroy();
	}
	
	public override void Destroy()
	{
		TweenScale script = TweenScale.Begin(this.gameObject, _tweenDuration, new Vector3(0f, 0f, 0f));
		script.from = new Vector3(1f, 1f, 1f);
		script.to = new Vector3(0f, 0f, 0f);
		// The object is removed 0.1 s after the tween ends, 0.2 + 0.1 = 0.3 s, so the shrink
		// animation can finish.
		Object.Destroy(this.gameObject, _tweenDuration + 0.1f);
	}
}
