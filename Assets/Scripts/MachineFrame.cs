/*
 * Shows one machine tier's frame with an OK button and a central touch area, and opens the
 * matching machine dialog when either is used. The constructor turns the touch area into screen
 * fractions and labels the button by tier. Tick must be called each frame: it does nothing while a
 * blocking dialog is open, tracks a press and release inside the area only while the frame sits at
 * x = 0, and always feeds input to the OK button. OpenMachineDialog, shared by both paths, opens
 * the tier's dialog only while the equipment count is within capacity, and otherwise opens the
 * full-box dialog.
 */
using UnityEngine;

[System.Serializable]
public class MachineFrame
{
    private int
        _scanior;
    private GameObject
        _frameView;
    private GeneralLongFunctionButton
        _okButton;
    /// <summary>
    /// Pixels by which the touch area is moved down from the screen centre.
    /// </summary>
    private const int
        _TOP_DOWN_GAP               = 50;
    private static int
        LOW_MACHINE_MARK_ID         = 10029,
        MID_MACHINE_MARK_ID         = 10349,
        HIGH_MACHINE_MARK_ID        = 10030,
        VIP_MACHINE_MARK_ID         = 10656;
    public static int
        LowMachineType              = 1,
        MidMachineType              = 2,
        HighMachineType             = 3,
        VipMachineType              = 4;

    /// <summary>
    /// Width and height in pixels of the touch area, centred horizontally.
    /// </summary>
    private static float
        TOUCH_X                     = 510,
        TOUCH_Y                     = 300;

    /// <summary>
    /// Area edges as fractions (0 to 1) of the aspect screen size, compared against touch positions
    /// divided by the screen size.
    /// </summary>
    private float
        _top, _bottom, _left, _right;

    /// <summary>
    /// True between a Began touch inside the area and its release, a move out of the area, or the
    /// end of all touches.
    /// </summary>
    private bool _isDown;

    public MachineFrame( GameObject frameView, int scanior )
    {
        _frameView                  = frameView;
        _okButton                   = new GeneralLongFunctionButton(
            _frameView.transform.Find("OkButton"),
            new CompilerGenerated.ButtonCallback(OpenMachineDialog) );
        // Example with an aspect height of 640: top = (320 + 150 - 50) / 640 = 0.656 and bottom =
        // (320 - 150 - 50) / 640 = 0.1875.
        _top                        =
            (GlobalVars.GetScreenHeightForAspect() / 2.0f + TOUCH_Y / 2.0f - _TOP_DOWN_GAP)     /
            GlobalVars.GetScreenHeightForAspect();
        _bottom                     =
            (GlobalVars.GetScreenHeightForAspect() / 2.0f - TOUCH_Y / 2.0f - _TOP_DOWN_GAP)     /
            GlobalVars.GetScreenHeightForAspect();
        // Example with an aspect width of 960: left = (480 - 255) / 960 = 0.234 and right = (480 +
        // 255) / 960 = 0.766.
        _left                       = 
            (GlobalVars.GetScreenWidthForAspect() / 2.0f - TOUCH_X / 2.0f)           /
            GlobalVars.GetScreenWidthForAspect();
        _right                      =
            (GlobalVars.GetScreenWidthForAspect() / 2.0f + TOUCH_X / 2.0f)           /
            GlobalVars.GetScreenWidthForAspect();


        // Only tier values 1 to 4 are accepted; any other value throws before the button label is
        // set.
        _scanior                    = scanior;
        int nameID                  = default(int);
        if ( _scanior == LowMachineType )
        {
            nameID                  = LOW_MACHINE_MARK_ID;
        }
        else if ( _scanior == MidMachineType )
        {
            nameID                  = MID_MACHINE_MARK_ID;
        }
        else if ( _scanior == HighMachineType )
        {
            nameID                  = HIGH_MACHINE_MARK_ID;
        }
        else if ( _scanior == VipMachineType )
        {
            nameID                  = VIP_MACHINE_MARK_ID;
        }
        else
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        CommonMenuUIData.SetTextById(
            _frameView.transform.Find( "OkButton/ButtonText" ),
            nameID,
            CommonMenuUIData.ColorWhite,
            true );
    }

    /// <summary>
    /// Any open dialog with one of these tags blocks both the area and the OK button, so the dialog
    /// can't be opened twice from under another dialog.
    /// </summary>
    public virtual void Tick()
    {
        if
        (
            (
                GameObject.FindWithTag( "ConnectionDialog" ) != null   ||
                GameObject.FindWithTag( "ErrorDialog" ) != null        ||
                GameObject.FindWithTag( "ExceptionAlertDialog" ) != null ||
                GameObject.FindWithTag( "MachineDialog" ) != null     ||
                GameObject.FindWithTag( "GeneralDoubleButtonDialog" ) != null
            )      
        )
        {
            return;
        }

        // The exact comparison to 0 means touches on the area count only while the frame rests at
        // that x position, not while it is moving away from it.
        if
        (
            _frameView.transform.position.x         == 0
        )
        {
           frameTouchUpdate();
        }

        _okButton.ProcessInput();
    }

    public virtual void DestroyFrame()
    {
        MonoBehaviour.Destroy( _frameView );
    }

    /// <summary>
    /// Reads the phase from the newest touch, but the position comes from TutorialManager, and it
    /// is divided by the real screen size to compare with the fractional bounds.
    /// </summary>
    private void frameTouchUpdate()
    {
        if ( Input.touchCount  == 0 )
        {
            _isDown                 = false;
        }
        else
        {
            Touch 
                lastestTouch        = Input.GetTouch( Input.touchCount - 1 );

            Vector2 
                mousePos            = TutorialManager.GetValidTouchPosition();
            float
                mouseX              = mousePos.x / Screen.width,
                mouseY              = mousePos.y / Screen.height;

            if
            (
                mouseX              <= _right         &&
                mouseX              >= _left          &&
                mouseY              <= _top           &&
                mouseY              >= _bottom
            )
            {
                switch ( lastestTouch.phase )
                {
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        // A Canceled touch passes this check without opening the dialog, and only
                        // an Ended touch after an inside Began opens it.
                        if ( _isDown )
                        {
                            if ( lastestTouch.phase == TouchPhase.Ended )
                            {
                                OpenMachineDialog();
                                _isDown = false;
                            }
                        }
                        break;
                    case TouchPhase.Began:
                        // The sound plays only on the first Began while not already pressed, so
                        // repeated Began events make no second sound.
                        if ( !_isDown )
                        {
                            _isDown         = true;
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
                        break;

                }
            }
            else
            {
                // Leaving the area drops the press, so a touch that starts inside and ends outside
                // opens nothing.
                _isDown                = false;
            }
        }
    }

    public virtual Transform GetFrameTransform()
    {
        return _frameView.transform;
    }

    /// <summary>
    /// Draws the touch area's four edges in red, only while the signature log flag is on, turning
    /// each fraction back into centred units as fraction * size - size / 2.
    /// </summary>
    public virtual void DrawBoundsGizmo()
    {
        if( GlobalVars.IsSignatureLogEnabled )
        {
            Gizmos.color                        = Color.red;
            Gizmos.DrawLine( new Vector3( _left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect()/2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect()/2 , 0 ),
                             new Vector3( _right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect()/2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect()/2, 0 )
            );
            Gizmos.DrawLine( new Vector3( _left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect()/2, _bottom * GlobalVars.GetScreenHeightForAspect()  - GlobalVars.GetScreenHeightForAspect()/2, 0),
                             new Vector3( _right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect()/2, _bottom * GlobalVars.GetScreenHeightForAspect()  - GlobalVars.GetScreenHeightForAspect()/2, 0 )
            );
            Gizmos.DrawLine( new Vector3( _left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect()/2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect()/2, 0),
                             new Vector3( _left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect()/2, _bottom *GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect()/2, 0 )
            );
            Gizmos.DrawLine( new Vector3( _right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect()/2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect()/2, 0 ),
                             new Vector3( _right * GlobalVars.GetScreenWidthForAspect()- GlobalVars.GetScreenWidthForAspect()/2, _bottom* GlobalVars.GetScreenHeightForAspect()- GlobalVars.GetScreenHeightForAspect()/2, 0 )
            );
        }
    }

    public virtual void OpenMachineDialog()
    {
        // The dialog type and object name follow the same four tiers as the constructor and throw
        // on any other value.
        int
            machineType         = 0;
        string
            dialogTag           = string.Empty;

        if ( _scanior == LowMachineType )
        {
            machineType         = MonoMachineDialog.LOW_MACHINE_TYPE;
            dialogTag           = "LowMachineDialog";
        }
        else if ( _scanior == MidMachineType )
        {
            machineType         = MonoMachineDialog.MID_MACHINE_TYPE;
            dialogTag           = "MidMachineDialog";
        }
        else if ( _scanior == HighMachineType )
        {
            machineType         = MonoMachineDialog.HIGH_MACHINE_TYPE;
            dialogTag           = "HighMachineDialog";
        }
        else if ( _scanior == VipMachineType )
        {
            machineType         = MonoMachineDialog.VIP_MACHINE_TYPE;
            dialogTag           = "VipMachineDialog";
        }
        else
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        // A count equal to the capacity still opens the machine dialog; only a count above it
        // shows the full-box dialog.
        if 
        (      
            EquipmentGeneralLogic.GetFilteredCount() <= EquipmentGeneralLogic.GetCapacity()
        )
        {
            if
            (
                GameObject.FindWithTag( "MachineDialog" ) == null
            )
            {
                // Loads and creates the dialog, renames it by tier, then calls Init on whatever
                // object carries the "MachineDialog" tag.
                Object 
                    machineDialog       = MonoBehaviour.Instantiate( AssetBundleDataV2.LoadAsset( "MenusV2/Machine/MachineDialog" ) ); 
                machineDialog.name      = dialogTag; 
                
                ( (MonoMachineDialog)GameObject.FindWithTag( "MachineDialog" ).GetComponent( typeof( MonoMachineDialog ) ) ).Init( machineType );
            }
            
        }
        else
        {
            // A new full-box dialog is made when none exists or the existing one reports itself
            // inactive.
            if
            (
                GameObject.FindWithTag( "EquipmentBoxFullDialog" ) == null      ||
                !( (MonoEquipmentBoxFullDialog)GameObject.FindWithTag( "EquipmentBoxFullDialog" ).GetComponent( typeof( MonoEquipmentBoxFullDialog ) ) ).IsActive()
            )
            {
                Object
                    equipmentBoxFullDialog  = MonoBehaviour.Instantiate( AssetBundleDataV2.LoadAsset( "MenusV2/General/EquipmentBoxFullDialog" ) );
                equipmentBoxFullDialog.name = "EquipmentBoxFullDialog";
            }
        }

    }
}
