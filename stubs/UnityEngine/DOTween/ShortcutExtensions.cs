// Stand-in for DOTween's shortcuts on Unity types.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Start(target, duration, () =>
            {
                float from = target.color.a;
                return t => target.color = new Color(target.color.r, target.color.g, target.color.b, from + (endValue - from) * t);
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Start(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Color.Lerp(from, endValue, t);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Start(target, duration, () =>
            {
                float from = target.localPosition.y;
                return t => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * t, target.localPosition.z);
            });
        }

        /// <summary>
        /// Stops the target's tweens without completing them.
        /// </summary>
        public static int DOKill(this Component target)
        {
            // Takes no complete flag, unlike DOTween, where DOKill(true) completes the tweens
            // first.
            return DOTween.tweens.RemoveAll(t => t.target == target);
        }

        private static Tweener Start(Component target, float duration, Func<Action<float>> setup)
        {
            Tweener tween = new Tweener { target = target, duration = duration, setup = setup };
            DOTween.tweens.Add(tween);
            return tween;
        }
    }
}
