// Stand-in for Unity's player: UnityEngine.Resources. Load reads Assets/Resources/<path>.* below
// the current directory, or below env UNITY_RESOURCES_ROOT when set (that folder is the
// Resources folder itself). A file found is a TextAsset (or, asked as a texture, or an image file
// asked untyped, a Texture2D read from it); anything not there is a blank placeholder of the
// asked type (a prefab: a blank GameObject whose children and components appear as they are
// asked for). The pictures that the game loads untyped and casts are blank files there.
//
// What a prefab holds that the game depends on comes from a data file beside the prefab's path,
// Assets/Resources/<path>.prefab.json, read onto the blank prefab (every entry optional; a path
// is a child's path from the root, "" the root itself):
//   {
//     "tag": "ViewFriendDetailDialog",                  the root's tag, where it differs from the file name
//     "scripts": { "": ["MonoExceptionCatcher"] },      scripts (type names) on paths
//     "positions": { "Controller/StickUp": [-280, -120, 0] },   local positions on paths
//     "scales": { "WorldBossLevelResult": [0, 0, 0] },  local scales on paths (0: starts hidden)
//     "animators": { "": { ... } }                      an Animator's controller on a path (see Animator)
//     "clips": { "Model": { "name": "Take 001", "length": 8 } }   the default clip of a path's Animation
//     "fields": { "": { "_selector": "Selector", "_delay": 0.1 } }   public fields of the scripts on
//                                                       a path, as the prefab's inspector set them: a
//                                                       child's path (the child, or its component of
//                                                       the field's type; an asset field such as a
//                                                       sprite: the asset's path), a list of them, a
//                                                       number, a text or a vector; "enabled" the
//                                                       scripts' switch
//   }
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("UNITY_RESOURCES_ROOT");
                return string.IsNullOrEmpty(root) ? Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources") : root;
            }
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir, stem + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta")) return f;
            return File.Exists(full) ? full : null;
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = systemTypeInstance.FullName + "|" + path;
            if (s_loaded.TryGetValue(key, out Object cached) && cached != null) return cached;
            string name = Path.GetFileName(path);
            string file = FindFile(path);
            Object asset;
            bool image = file != null && (file.EndsWith(".png") || file.EndsWith(".jpg"));
            if (file != null && !image && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)))
                asset = new TextAsset(name, File.ReadAllBytes(file));
            else if (file != null && (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture) || (image && systemTypeInstance == typeof(Object))))
            {
                Texture2D tex = new Texture2D(2, 2) { name = name };
                tex.LoadImage(File.ReadAllBytes(file));
                asset = tex;
            }
            // The game keeps its fonts in its Fonts folders and loads them untyped: a missing one
            // is a blank font, not a prefab.
            else if (systemTypeInstance == typeof(Object) && path.StartsWith("Fonts")) asset = Placeholder(path, typeof(Font));
            else asset = Placeholder(path, systemTypeInstance);
            if (asset != null) s_loaded[key] = asset;
            return asset;
        }

        static void ApplyPrefabData(GameObject go, string json)
        {
            JsonElement data = JsonDocument.Parse(json).RootElement;
            if (data.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (data.TryGetProperty("scripts", out JsonElement scripts))
                foreach (JsonProperty on in scripts.EnumerateObject())
                    foreach (JsonElement type in on.Value.EnumerateArray())
                        go.transform.Find(on.Name).gameObject.AddComponent(type.GetString());
            if (data.TryGetProperty("positions", out JsonElement positions))
                foreach (JsonProperty on in positions.EnumerateObject())
                {
                    JsonElement p = on.Value;
                    go.transform.Find(on.Name).localPosition = new Vector3(p[0].GetSingle(), p[1].GetSingle(), p[2].GetSingle());
                }
            if (data.TryGetProperty("scales", out JsonElement scales))
                foreach (JsonProperty on in scales.EnumerateObject())
                {
                    JsonElement p = on.Value;
                    go.transform.Find(on.Name).localScale = new Vector3(p[0].GetSingle(), p[1].GetSingle(), p[2].GetSingle());
                }
            if (data.TryGetProperty("animators", out JsonElement animators))
                foreach (JsonProperty on in animators.EnumerateObject())
                    go.transform.Find(on.Name).gameObject.AddComponent<Animator>().m_controller = on.Value.Clone();
            if (data.TryGetProperty("clips", out JsonElement clips))
                foreach (JsonProperty on in clips.EnumerateObject())
                    go.transform.Find(on.Name).animation.clip = new AnimationClip { name = on.Value.GetProperty("name").GetString(), length = on.Value.GetProperty("length").GetSingle() };
            if (data.TryGetProperty("fields", out JsonElement fields))
                foreach (JsonProperty on in fields.EnumerateObject())
                    foreach (Component script in go.transform.Find(on.Name).gameObject.GetComponents(typeof(MonoBehaviour)))
                        foreach (JsonProperty field in on.Value.EnumerateObject())
                        {
                            System.Reflection.FieldInfo f = script.GetType().GetField(field.Name);
                            if (f != null) f.SetValue(script, FieldValue(go.transform, field.Value, f.FieldType));
                            else if (field.Name == "enabled") ((Behaviour)script).enabled = field.Value.GetBoolean();
                        }
        }

        static object FieldValue(Transform root, JsonElement value, Type type)
        {
            if (value.ValueKind == JsonValueKind.Number) return Convert.ChangeType(value.GetDouble(), type);
            if (type == typeof(string)) return value.GetString();
            if (type == typeof(Vector3)) return new Vector3(value[0].GetSingle(), value[1].GetSingle(), value[2].GetSingle());
            if (value.ValueKind == JsonValueKind.Array)
            {
                Array list = Array.CreateInstance(type.GetElementType(), value.GetArrayLength());
                for (int i = 0; i < list.Length; i++) list.SetValue(FieldValue(root, value[i], type.GetElementType()), i);
                return list;
            }
            // An asset field (a sprite, a material) names the asset's path.
            if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return Load(value.GetString(), type);
            GameObject child = root.Find(value.GetString()).gameObject;
            return type == typeof(GameObject) ? child : child.GetComponent(type);
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // A blank object of the asked type, marked as made up by the stand-in.
        static Object Placeholder(string path, Type type)
        {
            Object asset;
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                // The game tags the root of each of its prefabs with the prefab's name (it finds
                // its dialogs and managers with FindWithTag), so a blank prefab carries that tag.
                GameObject go = new GameObject(name, true);
                go.tag = name;
                go.m_placeholder = true;
                go.m_transform.m_placeholder = true;
                asset = go;
                string data = FindFile(path + ".prefab");
                if (data != null) ApplyPrefabData(go, File.ReadAllText(data));
            }
            else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                GameObject go = new GameObject(name, true);
                go.m_placeholder = true;
                go.m_transform.m_placeholder = true;
                return go.GetComponent(type);
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(2, 2);
            else if (type == typeof(Material)) asset = new Material(Shader.Find("Diffuse"));
            else if (type == typeof(Font)) asset = new Font(name) { material = new Material(Shader.Find("Diffuse")) };
            else if (type == typeof(Shader)) return Shader.Find(name);
            else if (type == typeof(TextAsset)) return null;
            else
            {
                try { asset = (Object)Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { return null; }
            }
            asset.name = name;
            asset.m_placeholder = true;
            return asset;
        }

        public static Object[] FindObjectsOfTypeAll(Type type) => Registry.LiveObjectsOfType(type, true).ToArray();

        public static AsyncOperation UnloadUnusedAssets()
        {
            GC.Collect();
            return new AsyncOperation(true);
        }
    }
}
