// Stand-in for UnityEngine.Coroutine: a running IEnumerator on the player's clock.
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeAt;
    }
}
