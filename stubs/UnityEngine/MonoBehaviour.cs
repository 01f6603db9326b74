// Stand-in for UnityEngine.MonoBehaviour: Awake, Start and Update are found by reflection and run by
// the player's frame loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(c => c.owner == this);
        }
    }
}
