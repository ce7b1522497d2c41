using UnityEngine;

namespace Combat
{
	public interface IAttackResultHandler
	{
		void OnAttackResult(AttackData data);
		/// <summary>
		/// True when an attack of the unit with this owner id is to be taken.
		/// </summary>
		bool AcceptsOwner(int ownerId);
	}
}
