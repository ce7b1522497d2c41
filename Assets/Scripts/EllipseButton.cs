/*
 * Wraps a prefab that has ButtonUp and ButtonDown children as a 280 by 90 rectangular button that
 * runs a stored callback, with no arguments, when clicked. The shader overrides run the base class
 * step first and then change only the ButtonUp renderer's material. A click sound plays only while
 * an object tagged MainMenuTab exists.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class EllipseButton : SimpleRectButtonBase
{
	private ICallable _callBack;

	[NonSerialized]
	private static int BUTTON_WIDTH = 280;

	[NonSerialized]
	private static int BUTTON_HEIGHT = 90;

	/// <summary>
	/// Same as ChargeButton but 90 high, and it keeps its prefab position.
	/// </summary>
	public EllipseButton(Transform root, ICallable callBack) : base(root.Find("ButtonUp"), root.Find("ButtonDown"), BUTTON_WIDTH, BUTTON_HEIGHT)
	{
		_callBack = callBack;
	}

	public override void OnClick()
	{
		// The callback's return value is ignored.
		object o = _callBack.Call(new object[0]);
	}

	public override void PlayClickSound()
	{
		if ((bool)GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}

	public override void ApplyTransparentShader()
	{
		base.ApplyTransparentShader();
		SetUnlitShader();
	}

	public override void ApplyHighlightShader()
	{
		base.ApplyHighlightShader();
		SetHighlightShader();
	}

	/// <summary>
	/// Public so callers can switch the shader without running the base class highlight logic.
	/// </summary>
	public virtual void SetUnlitShader()
	{
		((Renderer)((MeshRenderer)((Component)_buttonUp).GetComponent(typeof(MeshRenderer)))).material.shader = Shader.Find("Unlit/Transparent");
	}

	/// <summary>
	/// The emission color is set after the shader swap, so it goes to the newly assigned shader's
	/// _Emission property.
	/// </summary>
	public virtual void SetHighlightShader()
	{
		((Renderer)((MeshRenderer)((Component)_buttonUp).GetComponent(typeof(MeshRenderer)))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		((Renderer)((MeshRenderer)((Component)_buttonUp).GetComponent(typeof(MeshRenderer)))).material.SetColor("_Emission", new Color(0.19607843f, 0.19607843f, 0.19607843f, (float)0));
	}
}
