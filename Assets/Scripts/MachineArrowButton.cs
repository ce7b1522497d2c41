/*
 * Wraps an arrow button's view for the shared rect-button base: the view's "ButtonUp" and
 * "ButtonDown" children serve as the two visual states, and a click runs the given callback with
 * no arguments. Activate shows the arrow by restoring its x scale, and Deactivate hides it by
 * zeroing its whole scale.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class MachineArrowButton : SimpleRectButtonBase
{
    private Transform
        _buttonView;

    private ICallable
        _callBack;
    
    private static int
        TOUCH_OFFSET_X              = 150,
        TOUCH_OFFSET_Y              = 200;
    
    /// <summary>
    /// The touch offsets (150, 200) go to the base unchanged; the view must already have both named
    /// children when this runs.
    /// </summary>
    public MachineArrowButton( ICallable callBack, Transform buttonView ) : 
        base( buttonView.Find("ButtonUp") , buttonView.Find("ButtonDown") , TOUCH_OFFSET_X, TOUCH_OFFSET_Y )
    {
        _buttonView                 = buttonView;
        _callBack                   = callBack;
    }


    public override void OnClick()
    {
        _callBack.Call( new object[0] );
    }

    /// <summary>
    /// Plays the shared UI click sound only if an object tagged "MainMenuTab" exists; otherwise the
    /// click is silent.
    /// </summary>
    public override void PlayClickSound()
    {
        if
        (
            GameObject.FindWithTag( "MainMenuTab" )
        )
        {
            GameObject
                mainMenu = GameObject.FindWithTag( "MainMenuTab" );
            MonoMainMenuTab
                mainTab = (MonoMainMenuTab)mainMenu.GetComponent( typeof( MonoMainMenuTab ) );
            mainTab.GetUIAudioManager().PlaySound( AudioData.ReservedIdB );
        }
    }

    public override void Activate()
    {
        base.Activate();
        
        // The x scale is copied from z, and negated for the view named "RightArrow", so one arrow
        // graphic mirrors into the right-pointing one (z = 1 gives x = -1).
        if ( _buttonView.name == "RightArrow" )
        {
            float tempScale         = -_buttonView.localScale.z;
            Vector3 temp            = _buttonView.localScale;
            temp.x = tempScale;
            _buttonView.localScale  = temp;

        }
        else
        {
            float tempScale         = _buttonView.localScale.z;
            Vector3 temp            = _buttonView.localScale;
            temp.x = tempScale;
            _buttonView.localScale  = temp;
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
        // Zeroing every axis hides the view; Activate rebuilds x from z, so it relies on z and y
        // being restored by other code.
        _buttonView.localScale      = Vector3.zero;
    }

   
}
