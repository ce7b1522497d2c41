/*
 * Wraps a button prefab's ButtonUp and ButtonDown children as a fixed 280 by 70 rectangle button
 * pinned near the bottom of the screen. Clicks go to a supplied callable, and the shader overrides
 * run the base class first and then change the up-state mesh's shader for transparent or
 * highlighted looks.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class ChargeButton : SimpleRectButtonBase
{
	private ICallable _callBack;

	private Transform _transform;

	[NonSerialized]
	private static int BUTTON_WIDTH = 280;

	[NonSerialized]
	private static int BUTTON_HEIGHT = 70;

	public ChargeButton(Transform root, ICallable callBack) : base(root.Find("ButtonUp"), root.Find("ButtonDown"), BUTTON_WIDTH, BUTTON_HEIGHT)
	{
		_callBack = callBack;
		_transform = root;
		Vector3 position = root.position;
		// Only y is changed, to -H/2 + 50 for a screen height H: for example -590 when H is 1280.
		// The x and z values keep the prefab's values.
		position.y = (float)(-GlobalVars.GetScreenHeightForAspect() / 2 + 50);
		root.position = position;
	}

	public override void OnClick()
	{
		// The callable is invoked with an empty argument array.
		object o = _callBack.Call(new object[0]);
	}

	public override void PlayClickSound()
	{
		// The sound plays only when an object tagged MainMenuTab exists, through that tab's UI
		// audio manager; otherwise the click is silent.
		if ((bool)GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}

	public override void ApplyTransparentShader()
	{
		base.ApplyTransparentShader();
		((Renderer)((MeshRenderer)((Component)_buttonUp).GetComponent(typeof(MeshRenderer)))).material.shader = Shader.Find("Unlit/Transparent");
	}

	public override void ApplyHighlightShader()
	{
		base.ApplyHighlightShader();
		((Renderer)((MeshRenderer)((Component)_buttonUp).GetComponent(typeof(MeshRenderer)))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		((Renderer)((MeshRenderer)((Component)_buttonUp).GetComponent(typeof(MeshRenderer)))).material.SetColor("_Emission", new Color(0.19607843f, 0.19607843f, 0.19607843f, (float)0));
	}

	public virtual void DestroyButton()
	{
		// Destroys the whole root, so both button states go with it; the Unity bool check skips a
		// root that is already destroyed.
		if ((bool)_transform)
		{
			Object.Destroy(((Component)_transform).gameObject);
		}
	}
}
