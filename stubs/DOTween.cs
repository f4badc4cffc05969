// Stand-in for DOTween (DG.Tweening): the two Transform tweens that src/ calls, run by the
// engine stand-in's frames on scaled time.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.position;
            Run(duration, k => target.position = k < 1f ? Vector3.Lerp(start, endValue, k) : endValue);
        }

        // The scale swings about its start, dying away, and ends where it started.
        public static void DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = target.localScale;
            Run(duration, k => target.localScale = start + punch * ((1f - k) * (float)Math.Sin(k * Math.PI * 2 * vibrato)));
        }

        static void Run(float duration, Action<float> apply)
        {
            float elapsed = 0f;
            EngineLoop.Tweens.Add(dt =>
            {
                elapsed += dt;
                apply(Math.Min(elapsed / duration, 1f));
                return elapsed >= duration;
            });
        }
    }
}
