/*
 * Face animation built from the FACE_FLAP_2 tables and drawn on mesh quad GetExtraSlot(roleID) -
 * 1, so slot 1 writes UVs 0 to 3.
 */
using System;


[Serializable]
public class PlayerFlap2Face : BaseCharacterFace
{
    public PlayerFlap2Face(int mRoleID)
        : base(CharacterFaceData.FaceOptionC3, CharacterFaceData.FaceOptionD2, PlayerData.FACE_FLAP_2_TOTAL_TIME,
            PlayerData.FACE_FLAP_2_UV_LIST, RoleUVGeneralLogic.GetExtraSlot(mRoleID) - 1,
            PlayerData.FACE_FLAP_2_TIME_LIST, PlayerData.FACE_FLAP_2_ID_LIST)
    {
    }
}
