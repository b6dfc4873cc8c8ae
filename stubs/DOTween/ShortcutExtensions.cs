// Stand-in for DOTween (DG.Tweening): the DO* shortcuts on transforms and UI graphics that the game calls.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () => { var from = target.position; return k => target.position = Vector3.LerpUnclamped(from, endValue, k); });
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () => { var from = target.localPosition; return k => target.localPosition = Vector3.LerpUnclamped(from, endValue, k); });
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                var from = target.localPosition.y;
                return k => { var p = target.localPosition; p.y = from + (endValue - from) * k; target.localPosition = p; };
            });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () => { var from = target.localScale; return k => target.localScale = Vector3.LerpUnclamped(from, endValue, k); });
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Fast: each angle turns the shortest way to its end value.
        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tween(target, duration, () =>
            {
                var from = target.localEulerAngles;
                var to = from + new Vector3(Turn(from.x, endValue.x), Turn(from.y, endValue.y), Turn(from.z, endValue.z));
                return k => target.localEulerAngles = Vector3.LerpUnclamped(from, to, k);
            });
        }

        static float Turn(float from, float to)
        {
            return ((to - from) % 360 + 540) % 360 - 180;
        }

        // Linear path from the current position through the waypoints, at even speed.
        public static Tween DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            return new Tween(target, duration, () =>
            {
                var points = new List<Vector3> { target.localPosition };
                points.AddRange(path);
                float length = 0;
                for (int i = 1; i < points.Count; i++) length += Vector3.Distance(points[i - 1], points[i]);
                return k =>
                {
                    float left = k * length;
                    for (int i = 1; i < points.Count; i++)
                    {
                        float step = Vector3.Distance(points[i - 1], points[i]);
                        if (left <= step && step > 0)
                        {
                            target.localPosition = Vector3.LerpUnclamped(points[i - 1], points[i], left / step);
                            return;
                        }
                        left -= step;
                    }
                    target.localPosition = points[points.Count - 1];
                };
            });
        }

        /// <summary>
        /// The stub uses endValue as given, while DOTween first clamps it to 0-1, so an end above 1
        /// reaches Image's own clamp before the duration ends.
        /// </summary>
        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            return new Tween(target, duration, () => { var from = target.fillAmount; return k => target.fillAmount = from + (endValue - from) * k; });
        }

        /// <summary>
        /// Color.Lerp clamps progress to 0-1, so an OutBack overshoot stops at the end color here,
        /// where DOTween's color tween overshoots it.
        /// </summary>
        public static Tween DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tween(target, duration, () => { var from = target.color; return k => target.color = Color.Lerp(from, endValue, k); });
        }
    }
}
