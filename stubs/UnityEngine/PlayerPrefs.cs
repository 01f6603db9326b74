// Stand-in for UnityEngine.PlayerPrefs, kept in PlayerPrefs.json in persistentDataPath.
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static JObject prefs;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static JObject Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
                }
                return prefs;
            }
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Prefs[key] == null ? defaultValue : (float)Prefs[key];
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Prefs[key] == null ? defaultValue : (int)Prefs[key];
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        private static void Set(string key, JToken value)
        {
            Prefs[key] = value;
            // Writes the file on every set, unlike Unity, which writes PlayerPrefs to disk only on
            // Save or when the application quits.
            File.WriteAllText(FilePath, Prefs.ToString());
        }
    }
}
