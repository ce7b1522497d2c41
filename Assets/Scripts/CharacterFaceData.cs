/*
 * Holds integer codes for character face choices as public static fields, grouped by letter: A
 * runs 1 to 4, B 1 to 3, C 1 to 6 and D 1 to 5, with two zero-valued slot codes placed between
 * groups. None of the fields is readonly, so any code can reassign them at runtime.
 */
using System;

[System.Serializable]
public class CharacterFaceData {
    
    [NonSerialized]
    public static int FaceOptionA1 = 1;
    
    [NonSerialized]
    public static int FaceOptionA2 = 2;
    
    [NonSerialized]
    public static int FaceOptionA3 = 3;
    
    [NonSerialized]
    public static int FaceOptionA4 = 4;
    
    /// <summary>
    /// Shares the value 0 with FaceSlotSecondary, and every group restarts at 1, so a code only has
    /// meaning alongside the group it came from.
    /// </summary>
    [NonSerialized]
    public static int FaceSlotUnset = 0;
    
    [NonSerialized]
    public static int FaceOptionB1 = 1;
    
    [NonSerialized]
    public static int FaceOptionB2 = 2;
    
    [NonSerialized]
    public static int FaceOptionB3 = 3;
    
    [NonSerialized]
    public static int FaceOptionC1 = 1;
    
    [NonSerialized]
    public static int FaceOptionC2 = 2;
    
    [NonSerialized]
    public static int FaceOptionC3 = 3;
    
    [NonSerialized]
    public static int FaceOptionC4 = 4;
    
    [NonSerialized]
    public static int FaceOptionC5 = 5;
    
    [NonSerialized]
    public static int FaceOptionC6 = 6;
    
    [NonSerialized]
    public static int FaceSlotSecondary = 0;
    
    [NonSerialized]
    public static int FaceOptionD1 = 1;
    
    [NonSerialized]
    public static int FaceOptionD2 = 2;
    
    [NonSerialized]
    public static int FaceOptionD3 = 3;
    
    [NonSerialized]
    public static int FaceOptionD4 = 4;
    
    [NonSerialized]
    public static int FaceOptionD5 = 5;
}
