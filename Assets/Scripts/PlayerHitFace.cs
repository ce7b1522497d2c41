/*
 * Face animation built from the FACE_HIT tables; a GetExtraSlot of 3 puts it on quad 2, which is
 * UVs 8 to 11.
 */
using System;


[Serializable]
public class PlayerHitFace : BaseCharacterFace
{
    public PlayerHitFace(int mRoleID)
        : base(CharacterFaceData.FaceOptionC5, CharacterFaceData.FaceOptionD4, PlayerData.FACE_HIT_TOTAL_TIME,
            PlayerData.FACE_HIT_UV_LIST, RoleUVGeneralLogic.GetExtraSlot(mRoleID) - 1,
            PlayerData.FACE_HIT_TIME_LIST, PlayerData.FACE_HIT_ID_LIST)
    {
    }
}
