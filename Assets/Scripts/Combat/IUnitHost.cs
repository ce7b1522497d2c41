using UnityEngine;

namespace Combat
{
	public interface IUnitHost
	{
		string GetName();
		int GetId();
		bool IsLoaded();
		UnityEngine.GameObject CreateItem();
		void SetParent(UnityEngine.Transform parent);
		UnityEngine.Transform GetTransform();
		void SetPosition(UnityEngine.Vector3 position);
		UnityEngine.Vector3 GetPosition();
		void Activate();
		void ProcessInput();
		/// <summary>
		/// Destroy sits beside Activate and ProcessInput; nothing here orders the calls or says what
		/// other members do after it.
		/// </summary>
		void Destroy();
	}
}
