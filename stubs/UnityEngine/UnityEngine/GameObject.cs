// Stand-in for Unity's player: UnityEngine.GameObject with its components, tag, layer,
// activity, lookups over live objects and SendMessage by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_isAsset;
        internal bool m_keepOnLoad;
        internal bool m_activeSelf = true;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            m_isAsset = isAsset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!isAsset) Registry.GameObjects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => m_transform;

        public string tag
        {
            get => m_tag;
            // Any string is taken as a tag here; Unity reports an error for a tag that is not
            // defined in its tag manager.
            set => m_tag = string.IsNullOrEmpty(value) ? "Untagged" : value;
        }

        /// <summary>
        /// Any integer is kept here; Unity accepts only layers 0 to 31 and reports an error
        /// otherwise.
        /// </summary>
        public int layer { get; set; }

        public bool CompareTag(string tag) => m_tag == tag;

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf) return false;
                Transform p = m_transform.m_parent;
                return p == null || p.m_gameObject.activeInHierarchy;
            }
        }

        // The old (Unity 3) flag: reads activeInHierarchy, sets activeSelf.
        public bool active
        {
            get => activeInHierarchy;
            set => SetActive(value);
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Registry.RefreshTree(this);
        }

        // ---- components ----

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type");
                return null;
            }
            if (componentType == typeof(Transform)) return m_transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (c is MonoBehaviour mb) Registry.Refresh(mb);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            c.m_placeholder = m_placeholder;
            m_components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(string className) => AddComponent(TypeByName.Find(className));

        /// <summary>
        /// Unity returns null when no matching component is found; here an object flagged as a
        /// placeholder instead gets a new component of a concrete requested type, and the same
        /// holds for GetComponentInChildren.
        /// </summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            // A blank stand-in for a prefab holds whatever part its users ask for.
            if (m_placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(string type)
        {
            Type t = TypeByName.Find(type);
            return t == null ? null : GetComponent(t);
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && c is T t) found.Add(t);
            return found.ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            Component found = FindInChildren(this, type);
            if (found == null && m_placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return found;
        }

        static Component FindInChildren(GameObject go, Type type)
        {
            if (!go.activeInHierarchy && !go.m_isAsset) return null;
            foreach (Component c in go.m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            foreach (Transform child in go.m_transform.m_children)
            {
                Component c = FindInChildren(child.m_gameObject, type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(this, type, includeInactive, found);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(this, typeof(T), includeInactive, found);
            T[] result = new T[found.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)(object)found[i];
            return result;
        }

        static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.m_isAsset && !go.activeInHierarchy) return;
            foreach (Component c in go.m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in go.m_transform.m_children)
                CollectInChildren(child.m_gameObject, type, includeInactive, found);
        }

        // ---- shortcuts of the Unity 4 API ----
        // A blank prefab's renderer is a skinned one: it serves as a plain renderer and as a character's skin.
        public Renderer renderer => m_placeholder && GetComponents(typeof(Renderer)).Length == 0 ? (Renderer)AddComponent(typeof(SkinnedMeshRenderer)) : GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public GUIText guiText => GetComponent<GUIText>();
        public Camera camera => GetComponent<Camera>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

        // ---- messages ----

        public void SendMessage(string methodName) => SendMessage(methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => SendMessage(methodName, value, true, options);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, false, options);

        void SendMessage(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy || m_isAsset)
                foreach (Component c in m_components.ToArray())
                    if (!c.m_destroyed && c is MonoBehaviour && Messages.Send(c, methodName, value, hasValue)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, false, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, true, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => BroadcastMessage(methodName, parameter, true, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, false, options);

        void BroadcastMessage(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            List<Component> all = new List<Component>();
            CollectInChildren(this, typeof(MonoBehaviour), false, all);
            bool received = false;
            foreach (Component c in all)
                if (!c.m_destroyed && Messages.Send(c, methodName, value, hasValue)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // ---- lookups over live objects ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in Registry.GameObjects)
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (go.name == first && (!name.StartsWith("/") || go.m_transform.m_parent == null)) return go;
                }
                else if (go.name == first && go.m_transform.m_parent == null)
                {
                    Transform t = go.m_transform.Find(path.Substring(slash + 1));
                    if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// A tag that is not defined simply matches nothing in this stub, giving null here or an
        /// empty array from FindGameObjectsWithTag; Unity throws an exception for such a tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Registry.GameObjects)
                if (!go.m_destroyed && go.m_tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Registry.GameObjects)
                if (!go.m_destroyed && go.m_tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }
}
