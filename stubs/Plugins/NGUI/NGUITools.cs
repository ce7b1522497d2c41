// Stand-in for NGUI's NGUITools: helpers for building UI objects.
using UnityEngine;

public static class NGUITools
{
    // A new child object under parent, on the parent's layer, at the origin with unit scale,
    // carrying a new component T.
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        T comp = go.AddComponent<T>();
        go.name = typeof(T).Name;
        return comp;
    }
}
