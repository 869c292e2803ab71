// Stand-in for the Unity engine (not Unity): PlayerPrefs kept in the file that PLAYERPREFS_PATH names (else
// ~/.playerprefs), one "key, i or s, value" a line, tab-separated, so they last from one run to the next.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class PlayerPrefs {
        static string ruta;
        static Dictionary<string, object> datos;

        // Read again whenever the path changes.
        static Dictionary<string, object> Datos() {
            string r = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
            if (string.IsNullOrEmpty(r)) r = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
            if (r != ruta) {
                ruta = r;
                datos = new Dictionary<string, object>();
                if (File.Exists(r))
                    foreach (string[] p in File.ReadAllLines(r).Select(l => l.Split('\t', 3)))
                        datos[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[2];
            }
            return datos;
        }

        public static int GetInt(string key) => Datos().TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => Datos().TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) { Datos()[key] = value; }
        public static void SetString(string key, string value) { Datos()[key] = value; }
        public static bool HasKey(string key) => Datos().ContainsKey(key);

        public static void Save() {
            Dictionary<string, object> d = Datos();
            File.WriteAllLines(ruta, d.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }
    }
}
