/*
 * Calls RoleUVGeneralLogic.Initialize when its object wakes; nothing else.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoTestRoleUV : MonoBehaviour
{
	public virtual void Awake() { RoleUVGeneralLogic.Initialize(); }
	public virtual void Start() {}
	public virtual void Update() {}
}
