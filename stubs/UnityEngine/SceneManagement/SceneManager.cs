// Stand-in for UnityEngine.SceneManagement.SceneManager: scenes are built by code that the host
// registers under their names.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>
        /// The host's part: the code that builds the scene of that name.
        /// </summary>
        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        /// <summary>
        /// Progress rises over a few frames to 1; then every object not kept by DontDestroyOnLoad is
        /// destroyed and the scene is built.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.loading = new AsyncOperation { sceneName = sceneName };
            return Engine.loading;
        }

        internal static void LoadScene(string sceneName)
        {
            scenes[sceneName]();
        }
    }
}
