// Stand-in for Unity's player: UnityEngine.Behaviour, a component that can be enabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) Registry.Refresh(mb);
            }
        }
    }
}
