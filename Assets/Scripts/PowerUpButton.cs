/*
 * Wraps a button transform's ButtonUp and ButtonDown children as a 280 by 90 click area that calls
 * a stored callback with no arguments, plays the menu click sound, and swaps shaders on the up
 * visual and its sibling Icon for transparent or highlighted states.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PowerUpButton : SimpleRectButtonBase {
	
	private Boo.Lang.ICallable _callBack;
	
	static private int _width = 280;
	static private int _height = 90;
	
	public PowerUpButton(Transform button, Boo.Lang.ICallable callBack) : base(button.Find("ButtonUp"),
																			button.Find("ButtonDown"),
																			_width,
																			_height)
	{
		_callBack = callBack;
	}
	
	public override void OnClick(){
		// No null check, so callBack must be set when the button is built.
		_callBack.Call(new object[0]);
	}
		
	public override void PlayClickSound(){
		if(GameObject.FindWithTag("MainMenuTab"))
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
	}
	
	/// <summary>
	/// After the base step, also switches the up visual and the Icon beside it, found through the
	/// up visual's parent, to the unlit transparent shader.
	/// </summary>
	public override void ApplyTransparentShader(){
		base.ApplyTransparentShader();
		((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
		((MeshRenderer)_buttonUp.parent.Find("Icon").GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
	}
	
	/// <summary>
	/// The emission color is set only on the up visual's material; the Icon gets the same shader
	/// without it.
	/// </summary>
	public override void ApplyHighlightShader(){
		base.ApplyHighlightShader();
		((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission", new Color(0.192156863f, 0.192156863f, 0.192156863f, 0));
		((MeshRenderer)_buttonUp.parent.Find("Icon").GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
	}
}
