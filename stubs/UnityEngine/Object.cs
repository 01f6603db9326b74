// Stand-in for UnityEngine.Object: names, Instantiate from prefabs, deferred Destroy and
// DontDestroyOnLoad.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        /// <summary>
        /// Builds a fresh tree from a prefab loaded by Resources.Load, named "Name(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject prefab = original as GameObject;
            if (prefab == null || prefab.prefab == null)
            {
                throw new System.ArgumentException("Instantiate takes a prefab loaded by Resources.Load");
            }
            return Prefab.Instantiate(prefab, parent) as T;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component).gameObject;
            gameObject.transform.root.gameObject.keptOnLoad = true;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
