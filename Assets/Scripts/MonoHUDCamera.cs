/*
 * Keeps the attached camera's orthographic size at half the GlobalVars screen height, so its view
 * spans that height in world units.
 */
using UnityEngine;

    [System.Serializable]
    public class MonoHUDCamera : MonoBehaviour
    {
        int _loadedScreenH;

        virtual public void Awake()
        {
            ((Camera)GetComponent(typeof(Camera))).orthographicSize = (float)(GlobalVars.GetScreenHeightForAspect() / 2);
            _loadedScreenH = GlobalVars.GetScreenHeightForAspect();
        }

        virtual public void Update()
        {
            // Checked every frame. Integer division, so a height of 641 gives 320.
            if (_loadedScreenH != GlobalVars.GetScreenHeightForAspect())
            {
                ((Camera)GetComponent(typeof(Camera))).orthographicSize = (float)(GlobalVars.GetScreenHeightForAspect() / 2);
                _loadedScreenH = GlobalVars.GetScreenHeightForAspect();
            }
        }
    }
