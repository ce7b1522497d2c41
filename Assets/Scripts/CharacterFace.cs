using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A face manager whose face is changed from outside by the unit's own logic (a flying NPC sets
/// its hit and attack faces with _ChangeFace).
/// </summary>
[System.Serializable]
public class CharacterFace : CharacterFaceManager
{
    public CharacterFace(List<BaseCharacterFace> faceList, int mDefaultFaceID, UnityEngine.Mesh targetMesh) : base(faceList, mDefaultFaceID, targetMesh)
    {
    }

    public virtual void _ChangeFace(int faceID)
    {
        SwitchFace(faceID);
    }
}
