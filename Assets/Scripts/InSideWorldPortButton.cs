/*
 * A floor button whose frame pair and icon pair switch between pressed and released by scaling one
 * transform of each pair to zero. On click it runs the callback and then removes any object tagged
 * BoardCast. It also carries a highlight: StartHighlight swaps each mesh renderer under an item to
 * an emissive shader and gives it a Flasher. ProcessInput advances the flashers every call, and
 * StopHighlight restores the saved shaders. The three highlight lists are index-aligned and must
 * be filled and cleared together.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class InSideWorldPortButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int FLOOR_BUTTON_MIDDLE_WIDTH = 70;
	[NonSerialized]
	private static int FLOOR_BUTTON_MIDDLE_HEIGHT = 70;
	
	[NonSerialized]
	private static int FLOOR_TEXT_MIDDLE_WIDTH = 60;
	[NonSerialized]
	private static int FLOOR_TEXT_MIDDLE_HEIGHT = 114;

	[NonSerialized]
	public static int DefaultHighlightMode = 1;
	
	private Transform _buttonView;
	
	protected Transform _iconUp;
	protected Transform _iconDown;

	protected Vector3 _iconOriginalScale;

	private Boo.Lang.ICallable _callBack;

	/// <summary>
	/// A floor button of the inside world, on buttonView's ButtonUp and ButtonDown frames and
	/// IconUp and IconDown icons; callBack enters the floor.
	/// </summary>
	public InSideWorldPortButton(Transform buttonView, Boo.Lang.ICallable callBack) : base(null, null, FLOOR_BUTTON_MIDDLE_WIDTH, FLOOR_BUTTON_MIDDLE_HEIGHT)
	{
		_buttonView = buttonView;
		_callBack = callBack;
		_highLightComponents = new List<UnityEngine.Component>();
		_orignalShaders = new List<Shader>();
		_highLightFlashers = new List<Flasher>();
		// The icons are needed before the frames are set, since setting them shows the released look.
		_iconUp = buttonView.Find("IconUp");
		_iconDown = buttonView.Find("IconDown");
		// The up icon's scale at construction is the full size for both icons, restored on the
		// icon that should show.
		_iconOriginalScale = _iconUp.localScale;
		SetButtons(buttonView.Find("ButtonUp"), buttonView.Find("ButtonDown"));
	}

	[NonSerialized]
	public static int HighlightIndex;
	
	[NonSerialized]
	private static Color HIGH_LIGHT_COLOR = new Color(1.0f, 0.941f, 0.427f, 1.0f) * 0.7f;
	[NonSerialized]
	private static float HIGH_LIGHT_MIN_INTENSITY = 1.0f;
	[NonSerialized]
	private static float HIGH_LIGHT_MAX_INTENSITY = 0.1f;
	[NonSerialized]
	private static float HIGH_LIGHT_FADE_TIME = 1.0f;
	[NonSerialized]
	private static int HIGH_LIGHT_ORDER_BASE = 9999;
	
	private Transform _highLightItem;
	
	/// <summary>
	/// Parallel lists: entry i of components, original shaders and flashers belong to the same
	/// renderer, and StopHighlight relies on that alignment.
	/// </summary>
	private List<UnityEngine.Component> _highLightComponents;
	private List<Shader> _orignalShaders;
	
	private List<Flasher> _highLightFlashers;
	
	public override void OnClick()
	{
		if (_callBack != null)
		{
			object o = _callBack.Call(new object[0]);
		}

		// Runs after the callback, so the BoardCast object is removed even when the callback is
		// null.
		if(GameObject.FindWithTag("BoardCast")) UnityEngine.Object.Destroy(GameObject.FindWithTag("BoardCast"));
	}

	public override void PlayClickSound()
	{
		if (GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}
	
	public override void ApplyTransparentShader()
	{
		base.ApplyTransparentShader();
		
		((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
	}
	
	public override void ApplyHighlightShader()
	{
		// Only the up frame gets the emissive shader; the icons keep their own.
		base.ApplyHighlightShader();
		
		((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission", new Color(50.0f / 255.0f, 50.0f / 255.0f, 50.0f / 255.0f, 0));
	}
	
	
	protected override void ShowPressedVisual()
	{
		// States are hidden by scaling them to zero, not by deactivating them, and _originalScale
		// from the base restores the visible one.
		this._buttonDown.localScale = this._originalScale;
		this._buttonUp.localScale = Vector3.zero;

		this._iconDown.localScale = this._iconOriginalScale;
		this._iconUp.localScale = Vector3.zero;
	}

	
	protected override void ShowReleasedVisual()
	{
		this._buttonUp.localScale = this._originalScale;
		this._buttonDown.localScale = Vector3.zero;

		this._iconDown.localScale = Vector3.zero;
		this._iconUp.localScale = this._iconOriginalScale;
	}

	public override void ProcessInput()
	{
		base.ProcessInput();
		// With no highlight active the list is empty and only base input runs.
		foreach (Flasher curFlasher in _highLightFlashers)
		{
			curFlasher.Update();
		}
	}
	
	private void StartHighlight(Transform highLightItem)
	{
		// Any previous highlight is undone first, so its shaders are restored before new ones are
		// saved.
		StopHighlight();
		
		this._highLightItem = highLightItem;
		
		this._highLightComponents.AddRange(this._highLightItem.GetComponentsInChildren(typeof(MeshRenderer)));
		
		for (int i = 0; i < this._highLightComponents.Count; ++i)
		{
			// Renderers with GUI/Text Shader keep their look and are removed from the list. The
			// i-- step makes the entry that shifts into slot i get checked on the next pass.
			if (((Renderer)(this._highLightComponents[i] as MeshRenderer)).material.shader.name == "GUI/Text Shader")
			{
				this._highLightComponents.RemoveAt(i);
				i--;
				continue;
			}
			
			// The original shader is saved before the swap at the same index, so StopHighlight can
			// put it back.
			this._orignalShaders.Add(((Renderer)(this._highLightComponents[i] as MeshRenderer)).material.shader);
			((Renderer)(this._highLightComponents[i] as MeshRenderer)).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");

			Flasher newFlasher = new Flasher(((Renderer)(this._highLightComponents[i] as MeshRenderer)),
			 HIGH_LIGHT_COLOR,HIGH_LIGHT_MIN_INTENSITY,HIGH_LIGHT_MAX_INTENSITY,HIGH_LIGHT_FADE_TIME,Flasher.EmissionFlag);
			
			newFlasher.Start(HIGH_LIGHT_ORDER_BASE);
			_highLightFlashers.Add(newFlasher);
		}
	}

	
	private void StopHighlight()
	{
		for (int i = 0; i < this._highLightComponents.Count;i++)
		{
			// Renderers already destroyed by Unity are skipped; their flashers are not reset, but
			// every list is still cleared below.
			if (this._highLightComponents[i])
			{
				this._highLightFlashers[i].Reset();
				((Renderer)(this._highLightComponents[i] as MeshRenderer)).material.shader = this._orignalShaders[i];
			}
		}
		
		this._highLightComponents.Clear();
		this._highLightFlashers.Clear();
		this._orignalShaders.Clear();

		this._highLightItem = null;
	}
}
