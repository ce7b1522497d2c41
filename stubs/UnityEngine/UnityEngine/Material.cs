// Stand-in for Unity's player: UnityEngine.Material, a shader and its named properties.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, object> m_props = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : string.Empty;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            m_props = new Dictionary<string, object>(source.m_props);
        }

        // Unity 4 could build a material from shader source text; here the text is only a name.
        public Material(string contents)
        {
            shader = Shader.Find(contents);
            name = string.Empty;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        T Get<T>(string name, T fallback) => m_props.TryGetValue(name, out object v) && v is T t ? t : fallback;

        /// <summary>
        /// Unity answers this from the properties the shader declares. Here the shader is never
        /// asked: the answer is true for any name that has been set, and always true for _Color and
        /// _MainTex.
        /// </summary>
        public bool HasProperty(string propertyName) => m_props.ContainsKey(propertyName) || propertyName == "_Color" || propertyName == "_MainTex";

        public Color GetColor(string propertyName) => Get(propertyName, Color.white);
        public void SetColor(string propertyName, Color color) => m_props[propertyName] = color;
        public float GetFloat(string propertyName) => Get(propertyName, 0f);
        public void SetFloat(string propertyName, float value) => m_props[propertyName] = value;
        public int GetInt(string propertyName) => (int)Get(propertyName, 0f);
        public void SetInt(string propertyName, int value) => m_props[propertyName] = (float)value;
        public void SetVector(string propertyName, Vector4 vector) => m_props[propertyName] = vector;
        public Texture GetTexture(string propertyName) => Get<Texture>(propertyName, null);
        public void SetTexture(string propertyName, Texture texture) => m_props[propertyName] = texture;
        public void SetTextureOffset(string propertyName, Vector2 offset) => m_props[propertyName + "_ST.offset"] = offset;
        public void SetTextureScale(string propertyName, Vector2 scale) => m_props[propertyName + "_ST.scale"] = scale;

        internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy.m_props = new Dictionary<string, object>(m_props);
            return copy;
        }
    }
}
