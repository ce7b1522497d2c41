/*
 * Base component that reacts to the app lifecycle. On quit or pause it sends local notifications,
 * saves game data, calls OpenForum and ends the TalkingData session. On resume it either logs out
 * to the title screen after a long enough pause, or cancels notifications and restarts the
 * session. The pause timestamp is the only per-instance state, and subclasses set
 * PAUSE_RELOAD_TIME to choose the cutoff.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class MonoBaseState : MonoBehaviour {
    /// <summary>
    /// Static, so once any instance sets it on quit it reads true for every instance; nothing here
    /// resets it.
    /// </summary>
    public static bool APPLICATION_QUIT;

    private DateTime _pauseTime;
    /// <summary>
    /// Seconds of pause after which resume logs out. It starts at 0, so unless a subclass assigns
    /// it, any pause longer than zero seconds triggers the logout.
    /// </summary>
    protected float PAUSE_RELOAD_TIME;

    public virtual void OnApplicationQuit() 
    {
        APPLICATION_QUIT = true;

        TheBaseAccountManager.GetInstance().OpenForum();
        
        //sent local notifications
        NotificationGeneralLogic.SentNotifications();

        //special TalkingData method
        TheTalkingDataPlugin.EndSession();
        
        //save game data
        GeneralLogicManagerV2.SaveGameData();
        
        //destroy the network manager
        if(GameObject.Find("NetworkManagerV2")) {
            // Destory is reached only when an object named NetworkManagerV2 is found in the scene.
            MonoNetworkManagerV2.GetInstance().Destory();
        }
    }

    public virtual void OnApplicationPause(bool pause) 
    {
        if(pause) 
        {
            _pauseTime = DateTime.Now;

            //sent local notifications
            NotificationGeneralLogic.SentNotifications();

            //save game data
            GeneralLogicManagerV2.SaveGameData();

            TheBaseAccountManager.GetInstance().OpenForum();

            //special TalkingData method
            TheTalkingDataPlugin.EndSession();
        }
        else 
        {
            DateTime newTime = DateTime.Now;
            
            // _pauseTime stays DateTime.MinValue until a pause is recorded, so a resume with no
            // earlier pause takes the else branch. Example: with PAUSE_RELOAD_TIME 300, a resume
            // 360 seconds after the pause gives 360 > 300 and goes to the title.
            if(_pauseTime != DateTime.MinValue && (newTime-_pauseTime).TotalSeconds > PAUSE_RELOAD_TIME) {
                GeneralLogicManagerV2.LogoutToTitle();
            }
            else 
            {
                //cancel notifications
                NotificationGeneralLogic.CancelNotifications();

                TheBaseAccountManager.GetInstance().userBrand();
                TheBaseAccountManager.GetInstance().Share();

                //special resume
                TheTalkingDataPlugin.StartSession();
            }
        }
    }
}
