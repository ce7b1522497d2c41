using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Touches on the level's on-screen controls, as a finger would give them: the control's centre
/// (plus an offset, in the UI's units) turned back into screen pixels the way the control reads them.
/// </summary>
public static class LevelSupport
{
    static object Field(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    // The level UI prefab's layout: the move stick at the bottom left, the fire buttons at the
    // bottom right (controls are placed by their centre, from the screen's centre).
    public static void LayOutControls()
    {
        GameObject ui = (GameObject)Resources.Load(InLevelUIData.InLevelUIPath);
        float w = GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale(), h = GlobalVars.GetScreenHeightForAspect();
        ui.transform.Find("Controller/StickUp").position = new Vector3(200 - w / 2, 200 - h / 2, 0);
        for (int i = 1; i <= 3; i++)
            ui.transform.Find("Controller/Button" + i + "Up").position = new Vector3(w / 2 - 120, 120 + (i - 1) * 160 - h / 2, 0);
    }

    // button: "_button1".."_button3" (fire buttons) or "_moveStick".
    public static Touch TouchOn(string control, int finger, TouchPhase phase, float dx = 0f, float dy = 0f)
    {
        object c = Field(MonoBasicLevel.levelManager.GetUIController(), control);
        Vector2 centre = (Vector2)Field(c, "_buttonCenter");
        // The fire buttons scale x by the screen scale; the stick does not.
        float width = control == "_moveStick" ? GlobalVars.GetScreenWidthForAspect() : GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale();
        Vector2 pixels = new Vector2((centre.x + dx) * Screen.width / width, (centre.y + dy) * Screen.height / GlobalVars.GetScreenHeightForAspect());
        return new Touch(finger, pixels, phase);
    }
}
