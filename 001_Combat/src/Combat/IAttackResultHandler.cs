using UnityEngine;

namespace Combat
{
	public interface IAttackResultHandler
	{
		void OnAttackResult(AttackData data);
		/// <summary>
		/// The reset flag is passed into the query itself.
		/// </summary>
		bool IsHandled(bool reset);
	}
}
