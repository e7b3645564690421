// Stand-in for the Unity engine's Resources and PlayerPrefs: registered prefabs and text files; preferences kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        // A registered prefab, else a text file under Engine.ResourcesRoot, else the host's fallback prefab, else null.
        public static Object Load(string path)
        {
            Func<GameObject> build = Engine.PrefabBuilder(path);
            if (build != null) return Engine.LoadTemplate(path, build);
            string full = Path.Combine(Engine.ResourcesRoot, path), dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            string file = File.Exists(full + ".txt") ? full + ".txt" : null;
            if (file == null && Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                    if (string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase)) { file = f; break; }
            if (file != null) return new TextAsset(File.ReadAllText(file)) { name = stem };
            Func<string, GameObject> fallback = Engine.PrefabFallback;
            return fallback == null ? null : Engine.LoadTemplate(path, () => fallback(path));
        }
        /// <summary>
        /// Both unload methods have empty bodies here and free nothing, unlike Unity, which
        /// releases the asset or the unused assets.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value ?? ""; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }

        // One line a key: type letter, key and value, tab-separated, with \ \t \n \r escaped.
        public static void Save()
        {
            // Until Load has set a file path, Save writes nothing, while Unity's PlayerPrefs.Save
            // always writes to the platform's store.
            if (file == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in prefs)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, sb.ToString());
        }

        internal static void Load(string path)
        {
            file = path;
            prefs.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllText(path).Split('\n'))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), val = Unescape(p[2]);
                if (p[0] == "i") prefs[key] = int.Parse(val, CultureInfo.InvariantCulture);
                else if (p[0] == "f") prefs[key] = float.Parse(val, CultureInfo.InvariantCulture);
                else prefs[key] = val;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
