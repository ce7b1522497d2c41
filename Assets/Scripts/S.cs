using System;
using UnityEngine;

/// <summary>
/// Facing constants of the dynamic objects.
/// </summary>
[Serializable]
public class S
{
    [NonSerialized] public static int DIRECTION_RIGHT = 1;
}
