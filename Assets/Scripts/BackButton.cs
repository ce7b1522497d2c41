using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class BackButton : SimpleRectButtonBase {
    static private int 
        BACK_BUTTON_X_LENGTH = 100,                                                                    //x length of back button
        BACK_BUTTON_Y_LENGTH = 60;                                                                     //y length of back button
    
    static private Vector3 
        BACK_BUTTON_LEFT_UP_CUSTOM = new Vector3(-432.0f, 153.0f, 150.0f),                             //left up point of back button
        BACK_BUTTON_RIGHT_DOWN_CUSTOM = new Vector3(-520.0f, 153.0f, 150.0f),                          //right down point of back button
        BUTTONS_CENTRE_CUSTOM = new Vector3(-464.0f, 207.0f, 150.0f);                                  //central point of back button
        
    private ICallable _callBack;
    
    private Transform _transform;

    /// <summary>
    /// Frames a page still lets pass before it hands input to the button; pages count it down.
    /// </summary>
    public int _bufferTime;

    public override void ProcessInput() {
        // Input waits until the page has counted the buffer down.
        if (_bufferTime > 0)
            return;
        base.ProcessInput();
    }

    public BackButton(Transform transform, ICallable callBack) : base(transform.Find("ButtonUp"), transform.Find("ButtonDown"), BACK_BUTTON_X_LENGTH, BACK_BUTTON_Y_LENGTH) {
        _transform = transform;
        _callBack = callBack;
    }
    
    public override void OnClick() {                                                                                 //function when mouse button down
        // A null callback is allowed and ignored.
        if (_callBack != null)
            _callBack.Call(new object[0]);
    }

    public override void PlayClickSound() {                                                                                            //function for button play press sound
        if (GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)(GameObject.FindWithTag("MainMenuTab") as GameObject).GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }
    public virtual void DestroyButton() {                                                                                              //destory the back button
        // The object held in _transform is destroyed, not the component itself.
        GameObject.Destroy(_transform.gameObject);
    }
    public virtual Transform GetButtonTransform() {
        return _transform;
    }
}
