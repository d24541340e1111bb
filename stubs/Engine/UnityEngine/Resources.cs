// Stand-in for UnityEngine.Resources (engine asset loading): views for GameObjects, text files for
// TextAssets, PNGs for textures/sprites, and a blank placeholder named after its path for any other asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            Type type = systemTypeInstance;
            string key = type.FullName + "|" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && !cached.m_Destroyed)
            {
                return cached;
            }
            Object asset = LoadUncached(path, type);
            if ((object)asset != null)
            {
                s_Cache[key] = asset;
            }
            return asset;
        }

        private static Object LoadUncached(string path, Type type)
        {
            string[] files = FindFiles(path);
            string view = files.FirstOrDefault(f => f.EndsWith(".view", StringComparison.OrdinalIgnoreCase));
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || (type == typeof(Object) && view != null))
            {
                if (view == null)
                {
                    return null;
                }
                GameObject go = LoadView(path, view);
                if (type == typeof(GameObject) || type == typeof(Object))
                {
                    return go;
                }
                return go.GetComponent(type);
            }
            string png = files.FirstOrDefault(f => f.EndsWith(".png", StringComparison.OrdinalIgnoreCase));
            if (png != null && (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture)))
            {
                Texture2D tex = new Texture2D(1, 1);
                tex.LoadImage(File.ReadAllBytes(png));
                tex.name = Path.GetFileNameWithoutExtension(png);
                if (type != typeof(Sprite))
                {
                    return tex;
                }
                Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                s.name = tex.name;
                return s;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                // A path that holds only a PNG gives null when loaded as Object in this stub.
                // Unity would return the texture.
                string text = files.FirstOrDefault(f => !f.EndsWith(".view", StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".png", StringComparison.OrdinalIgnoreCase));
                if (text == null)
                {
                    return null;
                }
                TextAsset ta = new TextAsset(File.ReadAllBytes(text));
                ta.name = Path.GetFileNameWithoutExtension(text);
                return ta;
            }
            // Any other non-abstract type comes back as a new blank instance named after the path,
            // even when no file exists. Unity's Resources.Load gives null when no asset of that
            // type is at the path. As a result, LoadAll of such a type on a missing folder yields
            // one placeholder rather than an empty array.
            return Placeholder(path, type);
        }

        // A blank asset of that type named after its path (missing art or sound).
        private static Object Placeholder(string path, Type type)
        {
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = path;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = ResolveDirectory(path);
            if (dir != null)
            {
                foreach (string f in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
                {
                    T a = Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)));
                    if ((object)a != null && !list.Contains(a))
                    {
                        list.Add(a);
                    }
                }
            }
            if (list.Count == 0)
            {
                T single = Load<T>(path);
                if ((object)single != null)
                {
                    list.Add(single);
                }
            }
            return list.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing and leaves every cached asset in place. The returned operation has
            // no work behind it. Unity frees assets that are no longer referenced.
            return new AsyncOperation();
        }

        private static GameObject LoadView(string path, string file)
        {
            return ViewLoader.Load(File.ReadAllText(file), path);
        }

        // Files <Root>/<path>.<ext>, the path matched without regard to case as the engine does.
        private static string[] FindFiles(string path)
        {
            string p = path.Replace('\\', '/').Trim('/');
            int slash = p.LastIndexOf('/');
            string dir = ResolveDirectory(slash < 0 ? "" : p.Substring(0, slash));
            if (dir == null)
            {
                return new string[0];
            }
            string name = slash < 0 ? p : p.Substring(slash + 1);
            return Directory.GetFiles(dir)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)
                    && !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToArray();
        }

        private static string ResolveDirectory(string relative)
        {
            string dir = Root;
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string part in relative.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string exact = Path.Combine(dir, part);
                if (Directory.Exists(exact))
                {
                    dir = exact;
                    continue;
                }
                string match = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (match == null)
                {
                    return null;
                }
                dir = match;
            }
            return dir;
        }
    }
}
