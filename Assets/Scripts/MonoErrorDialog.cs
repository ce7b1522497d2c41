/*
 * Shows an error dialog with localized title, description and an error code line, plus an OK
 * button whose click runs the stored callback and then destroys the dialog. Init supplies the code
 * and callback, the Set methods change or hide single texts, and Update feeds input to the button
 * only while the dialog is active.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class MonoErrorDialog : MonoDialogBase {
    static private int 
        TITLE_LABEL = 10003,                                           //title for error dialog
        ERROR_CODE_TITLE_LABEL = 10004,                                //title for error code
        DESP_LABEL = 10005;                                            //description label of error dialog
    
    /// <summary>
    /// Created in Awake; Update passes input to it, and its OnClick calls CallBack and then Destroy
    /// on the object tagged ErrorDialog.
    /// </summary>
    private ErrorDialogOkButton _okButton;
    private ICallable
        _callBackFunction;
    public override void Awake() {                                                                                                  //awake function
        CommonMenuUIData.SetTextById((transform.Find("TitleText") as Transform), TITLE_LABEL, CommonMenuUIData.ColorGrayMedium, true);                     //set title in error dialog
        CommonMenuUIData.SetTextById((transform.Find("DespText") as Transform), DESP_LABEL, CommonMenuUIData.ColorGrayMedium, true);                     //set description in error dialog
        _okButton = new ErrorDialogOkButton(transform.Find("OkButton"));
        CommonMenuUIData.SetTextById((transform.Find("OkButton/DialogButtonText") as Transform), CommonMenuUIData.TextId10006, CommonMenuUIData.ColorWhite, true);            //set ok in error dialog
        base.Awake();
    }
    
    public override void Start() {                                                                                                  //start up funciton
        base.Start();
    }
    
    /// <summary>
    /// Stores the callback, cuts the code to 16 characters and puts it in place of every "#1" in
    /// the error code text, so a 20-character code keeps its first 16. A null code throws.
    /// </summary>
    public virtual void Init(string errCode, ICallable callBack) {
        _callBackFunction = callBack;
        if (errCode.Length > 16)
            errCode = errCode.Substring(0, 16);
        string temp=LocalizationGeneralLogicData.GetText(ERROR_CODE_TITLE_LABEL);
		System.Text.RegularExpressions.Regex regbtn1=new System.Text.RegularExpressions.Regex(@"#1");
		if(regbtn1.IsMatch(temp))
				temp=regbtn1 .Replace(temp,errCode);
		CommonMenuUIData.SetTextWithFont((transform.Find("ErrorCodeText") as Transform), temp, CommonMenuUIData.ColorGrayMedium, true);         //set error code in error dialog
    }
    
    /// <summary>
    /// An id of 0 hides the title by scaling it to zero instead of setting text; SetDespID and
    /// SetErrorCodeText do the same for their texts.
    /// </summary>
    public virtual void SetTitleID(int id) {
        if (id == 0)
            (transform.Find("TitleText") as Transform).localScale = Vector3.zero;
        else
            CommonMenuUIData.SetTextById((transform.Find("TitleText") as Transform), id, CommonMenuUIData.ColorGrayMedium, true);                 //set title in error dialog
    }
    
    public virtual void SetDespID(int id) {
        if (id == 0)
            (transform.Find("DespText") as Transform).localScale = Vector3.zero;
        else
            CommonMenuUIData.SetTextById((transform.Find("DespText") as Transform), id, CommonMenuUIData.ColorGrayMedium, true);                 //set description in error dialog
    }
    
    public virtual void SetErrorCodeText(int id) {
        if (id == 0)
            (transform.Find("ErrorCodeText") as Transform).localScale = Vector3.zero;
        else
            CommonMenuUIData.SetTextById((transform.Find("ErrorCodeText") as Transform), id, CommonMenuUIData.ColorGrayMedium, true);             //set error code in error dialog
    }
    
    public override void Update() {                                                                                                 //update function
        base.Update();
        // Input is passed on only while the dialog is active, so the button does not react
        // otherwise.
        if (IsActive())
            _okButton.ProcessInput();
    }
    
    public override void Destroy() {                                                                                                //destroy function
        base.Destroy();
    }
    
    /// <summary>
    /// Without a callback from Init, an OK click only closes the dialog.
    /// </summary>
    public virtual void CallBack() {
        if (_callBackFunction != null) {
            _callBackFunction.Call(new object[0]);
        }
    }
}
