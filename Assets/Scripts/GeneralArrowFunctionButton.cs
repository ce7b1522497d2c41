using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class GeneralArrowFunctionButton : SimpleRectButtonBase {
    static private int 
        ARROW_BUTTON_X_LENGTH = 70,                              //x length of arrow button
        ARROW_BUTTON_Y_LENGTH = 70;                              //y length of arrow button
    private ICallable _callBack;                                 //call back function
    
    public GeneralArrowFunctionButton(Transform button, ICallable callback) : base(button.Find("ButtonUp"), button.Find("ButtonDown"), ARROW_BUTTON_X_LENGTH, ARROW_BUTTON_Y_LENGTH) 
    {
        _callBack = callback;
    }
    
    public override void OnClick() {                                                 //function when mouse button down
        // Unlike BackButton there is no null check, so the callback has to be non-null.
        _callBack.Call(new object[0]);
    }
    
    public override void PlayClickSound() {                                                            //function for button play press sound
        if (GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)(GameObject.FindWithTag("MainMenuTab") as GameObject).GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }
    
    public override void ApplyTransparentShader() {                                                          //switch the button to the unlit shader
        // The base shader change runs first, then the up state's shader is overridden.
        base.ApplyTransparentShader();
        ((MeshRenderer)(_buttonUp as Transform).GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
    }
    
    public override void ApplyHighlightShader() {                                                         //switch the button to the lit shader with emission
        base.ApplyHighlightShader();
        ((MeshRenderer)(_buttonUp as Transform).GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((MeshRenderer)(_buttonUp as Transform).GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission",new Color(0.196078431372549f,0.196078431372549f,0.196078431372549f,0));
    }
}
