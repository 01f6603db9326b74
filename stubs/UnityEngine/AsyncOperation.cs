// Stand-in for UnityEngine.AsyncOperation: a scene load whose progress rises each frame to 1.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress { get; internal set; }

        internal string sceneName;
    }
}
