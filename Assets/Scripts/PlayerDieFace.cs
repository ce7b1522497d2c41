/*
 * Face animation built from the FACE_DIE tables and drawn on mesh quad GetExtraSlot(roleID) - 1,
 * so slot 1 writes UVs 0 to 3.
 */
using System;


[Serializable]
public class PlayerDieFace : BaseCharacterFace
{
    public PlayerDieFace(int mRoleID)
        : base(CharacterFaceData.FaceOptionC6, CharacterFaceData.FaceOptionD5, PlayerData.FACE_DIE_TOTAL_TIME,
            PlayerData.FACE_DIE_UV_LIST, RoleUVGeneralLogic.GetExtraSlot(mRoleID) - 1,
            PlayerData.FACE_DIE_TIME_LIST, PlayerData.FACE_DIE_ID_LIST)
    {
    }
}
