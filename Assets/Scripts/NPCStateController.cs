using System;
using System.Collections.Generic;

/// <summary>
/// The state kinds of one NPC that a buff has switched off for a while (freezing switches off
/// the ones an ice block may not show). Each DisableStates is undone by an EnableStates with the
/// same kinds.
/// </summary>
[Serializable]
public class NPCStateController
{
    private Dictionary<int, int> _disabledCounts;

    public NPCStateController()
    {
        _disabledCounts = new Dictionary<int, int>();
    }

    public virtual void DisableStates(int[] states)
    {
        for (int i = 0; i < states.Length; i++)
        {
            int count;
            _disabledCounts.TryGetValue(states[i], out count);
            _disabledCounts[states[i]] = count + 1;
        }
    }

    public virtual void EnableStates(int[] states)
    {
        for (int i = 0; i < states.Length; i++)
        {
            int count;
            if (_disabledCounts.TryGetValue(states[i], out count))
            {
                if (count <= 1) _disabledCounts.Remove(states[i]);
                else _disabledCounts[states[i]] = count - 1;
            }
        }
    }

    public virtual bool IsStateEnabled(int state)
    {
        return !_disabledCounts.ContainsKey(state);
    }
}
