/*
 * Face animation built from the FACE_NORMAL tables, with its priority taken from
 * FaceSlotSecondary, drawn on quad GetExtraSlot(roleID) - 1.
 */
using System;


[Serializable]
public class PlayerNormalFace : BaseCharacterFace
{
    public PlayerNormalFace(int mRoleID)
        : base(CharacterFaceData.FaceOptionC1, CharacterFaceData.FaceSlotSecondary, PlayerData.FACE_NORMAL_TOTAL_TIME,
            PlayerData.FACE_NORMAL_UV_LIST, RoleUVGeneralLogic.GetExtraSlot(mRoleID) - 1,
            PlayerData.FACE_NORMAL_TIME_LIST, PlayerData.FACE_NORMAL_ID_LIST)
    {
    }
}
