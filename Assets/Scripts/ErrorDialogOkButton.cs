using UnityEngine;

[System.Serializable]
public class ErrorDialogOkButton : SimpleRectButtonBase {
    static private int 
        RIGHTDOWN_X = 200,                                                  //x length of normal button
        RIGHTDOWN_Y = 70;                                                   //y length of normal button
    
    /// <summary>
    /// The button's up and down states are the dialog's "DialogButtonUp" and "DialogButtonDown"
    /// children, with a 200 by 70 hit area.
    /// </summary>
    public ErrorDialogOkButton(Transform dialog) : base(dialog.Find("DialogButtonUp"), dialog.Find("DialogButtonDown"), RIGHTDOWN_X, RIGHTDOWN_Y) {                 //init the button
        IgnoreTutorialRange();
    }
    
    public override void OnClick() {                                                                                 //function when mouse button down
        ((MonoErrorDialog)(GameObject.FindWithTag("ErrorDialog") as GameObject).GetComponent(typeof(MonoErrorDialog))).CallBack();	   //set callback function for button
        ((MonoErrorDialog)(GameObject.FindWithTag("ErrorDialog") as GameObject).GetComponent(typeof(MonoErrorDialog))).Destroy();    //destroy dialog
    }
    
    public override void PlayClickSound() {                                                                                            //function of when button pressed
        if (GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)(GameObject.FindWithTag("MainMenuTab") as GameObject).GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }
}
