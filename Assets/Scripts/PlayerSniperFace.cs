/*
 * Face animation whose UV frames come from the given RoleTexture, while its timing and frame order
 * come from the FACE_SNIPER tables.
 */
using System;


[Serializable]
public class PlayerSniperFace : BaseCharacterFace
{
    public PlayerSniperFace(RoleTexture roleTexture, int mRoleID)
        : base(CharacterFaceData.FaceOptionC4, CharacterFaceData.FaceOptionD3, PlayerData.FACE_SNIPER_TOTAL_TIME,
            roleTexture.PLAYER_SNIPER_FACE_UV_LIST, RoleUVGeneralLogic.GetExtraSlot(mRoleID) - 1,
            PlayerData.FACE_SNIPER_TIME_LIST, PlayerData.FACE_SNIPER_ID_LIST)
    {
    }
}
