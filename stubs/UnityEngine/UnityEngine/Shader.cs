// Stand-in for Unity's player: UnityEngine.Shader. Shaders are names here; Find gives one per name.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        Shader(string name) { this.name = name; }

        public bool isSupported => true;

        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!s_shaders.TryGetValue(name, out Shader s))
            {
                s = new Shader(name);
                s_shaders[name] = s;
            }
            return s;
        }
    }
}
