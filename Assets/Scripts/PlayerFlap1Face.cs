/*
 * Face animation built from the FACE_FLAP_1 tables and drawn on mesh quad GetExtraSlot(roleID) -
 * 1, so slot 2 writes UVs 4 to 7.
 */
using System;


[Serializable]
public class PlayerFlap1Face : BaseCharacterFace
{
    public PlayerFlap1Face(int mRoleID)
        : base(CharacterFaceData.FaceOptionC2, CharacterFaceData.FaceOptionD1, PlayerData.FACE_FLAP_1_TOTAL_TIME,
            PlayerData.FACE_FLAP_1_UV_LIST, RoleUVGeneralLogic.GetExtraSlot(mRoleID) - 1,
            PlayerData.FACE_FLAP_1_TIME_LIST, PlayerData.FACE_FLAP_1_ID_LIST)
    {
    }
}
