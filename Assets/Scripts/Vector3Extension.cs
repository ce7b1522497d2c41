using UnityEngine;

/// <summary>
/// Copies of a position with one axis replaced, for effects placed relative to their owner.
/// </summary>
public static class Vector3Extension
{
    public static Vector3 SetPosX(this Vector3 position, float x)
    {
        position.x = x;
        return position;
    }

    public static Vector3 SetPosY(this Vector3 position, float y)
    {
        position.y = y;
        return position;
    }

    public static Vector3 SetPosZ(this Vector3 position, float z)
    {
        position.z = z;
        return position;
    }
}
