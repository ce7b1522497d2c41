/*
 * Layout numbers for the equipment page: content width and height, list item width and height,
 * header height, and the x positions of the left and right columns. All are static and left out of
 * serialization.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EquipmentPageConstants
{
    [NonSerialized]
    public static System.Int32 ContentWidth = 235;
    [NonSerialized]
    public static System.Int32 ItemHeight = 50;
    [NonSerialized]
    public static System.Int32 ItemWidth = 40;
    [NonSerialized]
    public static System.Int32 HeaderHeight = 40;
    [NonSerialized]
    public static System.Int32 LeftColumnX = 125;
    [NonSerialized]
    public static System.Int32 RightColumnX = 265;
    [NonSerialized]
    public static System.Int32 ContentHeight = 273;
}
