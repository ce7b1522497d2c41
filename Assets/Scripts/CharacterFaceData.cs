using System;

/// <summary>
/// Face option codes in groups A to D. Each group numbers its options from 1, so the same integer
/// means different options in different groups and a code is only meaningful together with its
/// group.
/// </summary>
[System.Serializable]
public class CharacterFaceData {
    
    [NonSerialized]
    public static int FaceOptionA1 = (int)1;
    
    [NonSerialized]
    public static int FaceOptionA2 = (int)2;
    
    [NonSerialized]
    public static int FaceOptionA3 = (int)3;
    
    [NonSerialized]
    public static int FaceOptionA4 = (int)4;
    
    /// <summary>
    /// Zero is kept out of every option group, so a stored 0 can never be mistaken for a chosen
    /// option.
    /// </summary>
    [NonSerialized]
    public static int FaceSlotUnset = (int)0;
    
    [NonSerialized]
    public static int FaceOptionB1 = (int)1;
    
    [NonSerialized]
    public static int FaceOptionB2 = (int)2;
    
    [NonSerialized]
    public static int FaceOptionB3 = (int)3;
    
    [NonSerialized]
    public static int FaceOptionC1 = (int)1;
    
    [NonSerialized]
    public static int FaceOptionC2 = (int)2;
    
    [NonSerialized]
    public static int FaceOptionC3 = (int)3;
    
    [NonSerialized]
    public static int FaceOptionC4 = (int)4;
    
    [NonSerialized]
    public static int FaceOptionC5 = (int)5;
    
    [NonSerialized]
    public static int FaceOptionC6 = (int)6;
    
    /// <summary>
    /// Also zero, the same value as FaceSlotUnset, so code that compares against either constant
    /// cannot tell the two apart.
    /// </summary>
    [NonSerialized]
    public static int FaceSlotSecondary = (int)0;
    
    [NonSerialized]
    public static int FaceOptionD1 = (int)1;
    
    [NonSerialized]
    public static int FaceOptionD2 = (int)2;
    
    [NonSerialized]
    public static int FaceOptionD3 = (int)3;
    
    [NonSerialized]
    public static int FaceOptionD4 = (int)4;
    
    [NonSerialized]
    public static int FaceOptionD5 = (int)5;
}
