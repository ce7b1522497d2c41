using UnityEngine;

[System.Serializable]
public class MonoConnectionDialog : MonoDialogBase {
    static private int 
        TITLE_LABEL = 10001,                                           //title for connection dialog
        DESP_LABEL = 10002;                                            //description label of connection dialog
    
    public override void Awake() {                                                                                                  //awake function
        // The base Awake runs before the texts are set, unlike in the error dialog.
        base.Awake();
        CommonMenuUIData.SetTextById((transform.Find("TitleText") as Transform), TITLE_LABEL, CommonMenuUIData.ColorGrayMedium, true);                   //set title in connection dialog
        CommonMenuUIData.SetTextById((transform.Find("DespText") as Transform), DESP_LABEL, CommonMenuUIData.ColorGrayMedium, true);                     //set description in connection dialog
    }
    
    protected virtual void OnOpen() {                                                                                         //function for processing wait animation
        // The wheel is placed 90 and 35 units from the dialog position.
        LoadingWheel.ShowAt(transform.position.x + 90, transform.position.y + 35);          //create a loading wheel
    }
    
    public override void Start() {                                                                                                  //start up funciton
        base.Start();
    }
    public override void Update() {                                                                                                 //update function
        base.Update();
    }
    public override void Destroy() {                                                                                                //destroy function
        // The wheel is shown and hidden globally, so the dialog has to hide it before it is
        // destroyed.
        LoadingWheel.Hide();
        base.Destroy();
    }
}
