// Stand-in for DG.Tweening.Tweener: linear on the player's clock; it takes its start value on its
// first step, and a paused tween never completes.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Component target;
        internal Func<Action<float>> setup;
        internal float duration;
        internal bool paused;
        private Action<float> apply;
        private float elapsed;
        private TweenCallback onComplete;

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// True when the tween is over.
        /// </summary>
        internal bool Step(float deltaTime)
        {
            if (target.gameObject.destroyed)
            {
                return true;
            }
            if (apply == null)
            {
                apply = setup();
            }
            elapsed += deltaTime;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(t);
            if (t < 1)
            {
                return false;
            }
            if (onComplete != null)
            {
                Engine.Safe(() => onComplete());
            }
            return true;
        }
    }
}
