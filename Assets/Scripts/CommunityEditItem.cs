using System;

/// <summary>
/// The settings of a guild while they are being edited: name, declaration, badge and who may
/// join. It starts from the guild's current values and is sent when the edit is confirmed.
/// </summary>
[Serializable]
public class CommunityEditItem
{
	private string _name;

	private string _declaration;

	private int _badgeId;

	private int _permissionType;

	public CommunityEditItem(CommunityItem community)
	{
		_name = community.GetName();
		_declaration = community.GetDeclaration();
		_badgeId = community.GetBadgeId();
		_permissionType = community.GetPermissionType();
	}

	public virtual string GetName() { return _name; }

	public virtual void SetName(string name) { _name = name; }

	public virtual string GetDeclaration() { return _declaration; }

	public virtual void SetDeclaration(string declaration) { _declaration = declaration; }

	public virtual int GetBadgeId() { return _badgeId; }

	public virtual void SetBadgeId(int badgeId) { _badgeId = badgeId; }

	public virtual int GetPermissionType() { return _permissionType; }

	public virtual void SetPermissionType(int permissionType) { _permissionType = permissionType; }
}
