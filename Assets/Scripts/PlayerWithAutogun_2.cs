using System;
using UnityEngine;
using Combat;

/// <summary>
/// The second autogun (weapon id "autogun_2"). While it fires, its barrel turns: every
/// UvSwitchInterval the weapon's four mesh UVs swap between its two texture regions, the way
/// PlayerWithZigZaw flickers its blade.
/// </summary>
[Serializable]
public class PlayerWithAutogun_2 : PlayerWithAutogun
{
    [NonSerialized]
    protected static float UvSwitchInterval = 0.04f;
    private RoleTexture _roleTexture;
    private float _uvSwitchTimeLeft;
    private bool _uvSide;

    public PlayerWithAutogun_2(Animation animation, Transform playerTransform, BasicPlayer player, GameObject gunObject, int weaponId, int weaponLevel, int controlId, int weaponType, RoleTexture roleTexture, int[] targetTypes, int[] interactiveTypes)
        : base(animation, playerTransform, player, gunObject, weaponId, weaponLevel, controlId, weaponType, targetTypes, interactiveTypes)
    {
        _roleTexture = roleTexture;
        _uvSwitchTimeLeft = UvSwitchInterval;
        _uvSide = true;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        if (MonoBasicLevel.levelManager.IsInActionState()) return;
        if (_isShooting) UpdateWeaponUv();
        else if (!_uvSide)
        {
            // When firing stops, the barrel is left on its first texture region.
            _uvSide = true;
            SetWeaponUv(true);
        }
    }

    protected virtual void UpdateWeaponUv()
    {
        _uvSwitchTimeLeft -= Time.deltaTime;
        if (_uvSwitchTimeLeft >= 0f) return;
        _uvSwitchTimeLeft = UvSwitchInterval;
        _uvSide = !_uvSide;
        SetWeaponUv(_uvSide);
    }

    private void SetWeaponUv(bool firstSide)
    {
        if (_roleTexture == null) return;
        Vector2[] source = firstSide ? _roleTexture.WEAPON_TEXTURE_UV[_weaponID.value] : _roleTexture.AUTOGUN_SECOND_TEXTURE_UV[_weaponID.value];
        SkinnedMeshRenderer skin = _playerTransform.Find("Player_Skin").renderer as SkinnedMeshRenderer;
        Vector2[] uv = skin.sharedMesh.uv;
        // Each weapon slot owns four consecutive UVs.
        int first = (RoleUVGeneralLogic.GetWeaponIdForSlot(_basicPlayer.GetRoleId(), WeaponGeneralLogicV2.WeaponTypes[_weaponID.value]) - 1) * 4;
        for (int i = 0; i < 4; i++) uv[first + i] = source[i];
        skin.sharedMesh.uv = uv;
    }
}
