/*
 * Holds shared message texts for error and warning cases, kept as public static fields so any
 * class can read them without an instance.
 */
using System;

public class MoleExceptions
{
    /// <summary>
    /// These fields are static but not readonly, so an assignment anywhere changes the text that
    /// every later reader sees.
    /// </summary>
    public static string ABSTRACT_FUNCTION_EXCEPTION
        = "This Function is Abstract, Must Be OVERRIDE!";
    public static string FORBIDDENED_FUNCTION_EXCEPTION
        = "This Function is Forbiddened, Cannot Be Use Anymore!";
    public static string GAMEOBJ_NOT_ATTACHED_EXCEPTION
        = "The GameObject requried to attached runtime not been attached!";
    public static string INVALID_STATE_EXCEPTION
        = "Unkonwn Type Or Invalid Type!";
    public static string DATA_OVER_RANGE_EXCEPTION
        = "Data Over Range!";
    public static string MORE_THAN_ONE_REFERENCE_EXCEPTION
        = "More Than ONE reference is not Valid!";
    public static string CHEATING_DATA_EXCEPTION
        = "You are Cheating!!!!";
    public static string NULL_REFERENCE_WARNING
        = "Null Reference!!!";
}
