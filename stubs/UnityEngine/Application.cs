// Stand-in for UnityEngine.Application.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static bool quitting;

        /// <summary>
        /// The folder in PERSISTENT_DATA_PATH, else ./PersistentData.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// No frame runs after this one; the player exits a second later.
        /// </summary>
        public static void Quit()
        {
            quitting = true;
        }
    }
}
