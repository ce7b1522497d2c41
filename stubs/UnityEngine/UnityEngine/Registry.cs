// Stand-in for Unity's player: the internal book of live scene objects and behaviours, the
// end-of-frame destroy queue and the order of Awake/OnEnable/OnDisable/OnDestroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Registry
    {
        // Live scene objects in creation order (assets loaded from Resources are not here).
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        // Behaviours that have had Awake, in the order they woke.
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();

        internal static List<Object> LiveObjectsOfType(Type type, bool includeInactive)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObjects.ToArray())
            {
                if (go.m_destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found;
        }

        static bool IsAsset(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.m_gameObject;
            return go != null && go.m_isAsset;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (IsAsset(obj))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        // True when a destroy due by the end of this frame names the behaviour, its object or one
        // of the object's parents: Unity updates no behaviour whose object is being destroyed.
        internal static bool DestroyDue(MonoBehaviour mb)
        {
            foreach (KeyValuePair<Object, float> entry in s_pendingDestroy)
            {
                if (entry.Value > Time.time) continue;
                if (ReferenceEquals(entry.Key, mb)) return true;
                for (Transform t = mb.m_gameObject.m_transform; t != null; t = t.m_parent)
                    if (ReferenceEquals(entry.Key, t.m_gameObject)) return true;
            }
            return false;
        }

        // Runs at the end of each frame: destroys what is due.
        internal static void ProcessDestroys()
        {
            if (s_pendingDestroy.Count == 0) return;
            List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
            for (int i = 0; i < s_pendingDestroy.Count; i++)
            {
                if (s_pendingDestroy[i].Value <= Time.time)
                {
                    due.Add(s_pendingDestroy[i]);
                    s_pendingDestroy.RemoveAt(i--);
                }
            }
            foreach (KeyValuePair<Object, float> entry in due) DestroyNow(entry.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    return;
                }
                c.m_gameObject?.m_components.Remove(c);
                DestroyComponent(c);
            }
            else obj.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroyed) return;
            foreach (Component c in go.m_components.ToArray())
                if (!(c is Transform)) DestroyComponent(c);
            foreach (Transform child in go.m_transform.m_children.ToArray())
                DestroyGameObject(child.m_gameObject);
            Transform parent = go.m_transform.m_parent;
            if (parent != null) parent.m_children.Remove(go.m_transform);
            go.m_transform.m_parent = null;
            GameObjects.Remove(go);
            go.m_transform.m_destroyed = true;
            go.m_destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Scheduler.StopAll(mb, true);
                if (mb.m_awoken)
                {
                    if (mb.m_live)
                    {
                        mb.m_live = false;
                        Messages.CallLifecycle(mb, "OnDisable");
                    }
                    Messages.CallLifecycle(mb, "OnDestroy");
                }
                Behaviours.Remove(mb);
            }
            c.m_destroyed = true;
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable up to date with its object's state.
        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.m_gameObject;
            if (go == null || go.m_isAsset || mb.m_destroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.m_awoken)
            {
                mb.m_awoken = true;
                Behaviours.Add(mb);
                Messages.CallLifecycle(mb, "Awake");
                if (mb.m_destroyed) return;
            }
            bool want = go.activeInHierarchy && mb.enabled && mb.m_awoken;
            if (want && !mb.m_live)
            {
                mb.m_live = true;
                Messages.CallLifecycle(mb, "OnEnable");
            }
            else if (!want && mb.m_live)
            {
                mb.m_live = false;
                Messages.CallLifecycle(mb, "OnDisable");
            }
        }

        // Called after a change of activeSelf or parent: wakes or disables the subtree.
        internal static void RefreshTree(GameObject go)
        {
            if (go.m_isAsset || go.m_destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (!active) Scheduler.StopAll(mb, false);
                    Refresh(mb);
                }
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                if (!child.m_destroyed) RefreshTree(child.m_gameObject);
        }

        // Application.LoadLevel: destroys every root not kept with DontDestroyOnLoad.
        internal static void DestroyScene()
        {
            foreach (GameObject go in GameObjects.ToArray())
                if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_keepOnLoad)
                    DestroyGameObject(go);
            s_pendingDestroy.RemoveAll(e => e.Key == null);
        }
    }
}
