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
