// Stand-in for DG.Tweening.DOTween: the running tweens, stepped once a frame.
using System.Collections.Generic;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        /// <summary>
        /// Counts every tween in the list, already paused ones too, where DOTween counts only those
        /// it paused.
        /// </summary>
        public static int PauseAll()
        {
            tweens.ForEach(t => t.paused = true);
            return tweens.Count;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (!tween.paused && tween.Step(deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
