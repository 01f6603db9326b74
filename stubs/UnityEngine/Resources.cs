// Stand-in for UnityEngine.Resources: src/Resources copied beside the program; .prefab gives a
// GameObject prefab, .json/.xml/.txt a TextAsset, .wav an AudioClip; null when absent.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path ?? "");
            if (File.Exists(file + ".prefab"))
            {
                return new GameObject(Path.GetFileName(path), false) { prefab = JObject.Parse(File.ReadAllText(file + ".prefab")) };
            }
            foreach (string extension in new[] { ".json", ".xml", ".txt" })
            {
                if (File.Exists(file + extension))
                {
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + extension) };
                }
            }
            if (File.Exists(file + ".wav"))
            {
                return new AudioClip { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static Object Load(string path, Type type)
        {
            Object found = Load(path);
            // A prefab found first hides a text or sound of the same name, unlike Unity, which
            // searches by type.
            return type.IsInstanceOfType(found) ? found : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }
}
