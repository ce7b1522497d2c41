/*
 * Wraps a child pair found by name under the given root as a 70 by 70 button for the base class,
 * and a click invokes the stored callable with an empty argument array. The click sound plays only
 * when an object tagged MainMenuTab exists. Each shader override runs the base version first and
 * then changes the shader on the _buttonUp renderer's material.
 */
using Boo.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

/// <summary>
/// Square 70×70 chat button with up and down children; its shader changes for hidden and normal
/// styles.
/// </summary>
[System.Serializable]
public class ChatButton : SimpleRectButtonBase
{
    static int BUTTON_WIDTH = 70;
    static int BUTTON_HEIGHT = 70;
    private ICallable _callBack;
    /// <summary>
    /// Transform.Find returns null for a missing child, and that null is passed to the base
    /// unchanged.
    /// </summary>
    public ChatButton(Transform root, ICallable callBack) : base((root.Find("ButtonUp") as Transform), (root.Find("ButtonDown") as Transform), BUTTON_WIDTH, BUTTON_HEIGHT) => _callBack = callBack;
    public override void OnClick() => _callBack.Call(new object[0]);
    public override void PlayClickSound()
    {
            if (GameObject.FindWithTag("MainMenuTab"))
                ((GameObject.FindWithTag("MainMenuTab").GetComponent(typeof (MonoMainMenuTab))) as MonoMainMenuTab)
                    .GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    public override void ApplyTransparentShader()
    {           
        base.ApplyTransparentShader();
    	((_buttonUp.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material as Material).shader = Shader.Find("Unlit/Transparent");
    }
 
    public override void ApplyHighlightShader()
    {        
        // The emission colour is set after the shader swap, so it goes to the material that now
        // uses the new shader.
        base.ApplyHighlightShader();
		((_buttonUp.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material as Material).shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		((_buttonUp.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material as Material).SetColor("_Emission", new Color(0.19607843f, 0.19607843f, 0.19607843f, 0));
    }
}
