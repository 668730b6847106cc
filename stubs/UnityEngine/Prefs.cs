// Stand-in for the Unity engine (UnityEngine): PlayerPrefs (a file under persistentDataPath), SystemInfo and Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
    public static class PlayerPrefs {
        static Dictionary<string, object> prefs;
        static string loadedPath;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Prefs {
            get {
                string path = FilePath;
                if (prefs != null && path == loadedPath) return prefs;
                prefs = new Dictionary<string, object>();
                loadedPath = path;
                if (File.Exists(path)) {
                    foreach (string line in File.ReadAllLines(path)) {
                        string[] parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        string key = Unescape(parts[0]), value = Unescape(parts[2]);
                        if (parts[1] == "i") prefs[key] = int.Parse(value);
                        else prefs[key] = value;
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) {
            return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") {
            return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        /// <summary>
        /// Each set rewrites the whole file at once, while Unity keeps changes in memory until Save
        /// or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void Save() {
            var sb = new StringBuilder();
            foreach (var p in Prefs) {
                sb.Append(Escape(p.Key)).Append(p.Value is int ? "\ti\t" : "\ts\t").Append(Escape(p.Value.ToString())).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
            File.WriteAllText(loadedPath, sb.ToString());
        }

        // Forgets the cache so the file is read again, as after a restart.
        internal static void Reload() { prefs = null; }

        static string Escape(string s) {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s) {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++) {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }

    public static class SystemInfo {
        public static string deviceUniqueIdentifier {
            // Derived from the machine name, so every run on one machine gets the same id; Unity
            // takes an id from the device.
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Screen {
        /// <summary>
        /// These are settable here and stay at 1080 by 1920 until changed, while Unity's are
        /// read-only and give the real display size.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;

        internal static void Reset() { width = 1080; height = 1920; }
    }
}
