// A small working replacement for the DOTween plug-in (DG.Tweening): the tweens the scripts start,
// run by the stand-in engine over scaled time. As in DOTween a tween reads its start value on its
// first update, eases with OutQuad (shakes and punches end back where they began), lands exactly
// on its end value and then calls OnComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal static readonly List<Tweener> sTweens = new List<Tweener>();
        readonly float mDuration;
        readonly Action mReadStart;
        readonly Action<float> mApply;
        float mElapsed;
        bool mStarted, mPlaying = true;
        TweenCallback mOnComplete;

        internal Tweener(float duration, Action readStart, Action<float> apply)
        {
            mDuration = duration;
            mReadStart = readStart;
            mApply = apply;
            sTweens.Add(this);
        }

        public Tweener OnComplete(TweenCallback action) { mOnComplete = action; return this; }
        public bool IsPlaying() { return mPlaying; }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tweener t in sTweens.ToList())
            {
                try { t.Update(deltaTime); }
                catch (Exception e) { sTweens.Remove(t); Engine.Report(e); }
            }
        }

        void Update(float deltaTime)
        {
            if (deltaTime <= 0 && mStarted) return;
            if (!mStarted) { mStarted = true; mReadStart(); }
            mElapsed += deltaTime;
            float t = mDuration <= 0 ? 1f : Math.Min(1f, mElapsed / mDuration);
            mApply(t);
            if (t < 1f) return;
            mPlaying = false;
            sTweens.Remove(this);
            if (mOnComplete != null) mOnComplete();
        }

        internal static float OutQuad(float t) { return t * (2f - t); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(duration, () => from = target.localPosition,
                t => target.localPosition = Vector3.Lerp(from, endValue, Tweener.OutQuad(t)));
        }

        // A linear path from where the target stands through each waypoint, at an even speed.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration)
        {
            List<Vector3> points = new List<Vector3>();
            return new Tweener(duration, () => { points.Add(target.position); points.AddRange(path); }, t =>
            {
                float total = 0;
                for (int i = 1; i < points.Count; i++) total += Vector3.Distance(points[i - 1], points[i]);
                float left = total * Tweener.OutQuad(t);
                for (int i = 1; i < points.Count; i++)
                {
                    float len = Vector3.Distance(points[i - 1], points[i]);
                    if (left <= len || i == points.Count - 1)
                    {
                        target.position = len == 0 ? points[i] : Vector3.Lerp(points[i - 1], points[i], Math.Min(1f, left / len));
                        return;
                    }
                    left -= len;
                }
            });
        }

        // Jumps the scale by up to strength on each axis, vibrato times a second, fading out.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            System.Random random = new System.Random();
            Vector3 from = Vector3.zero;
            return new Tweener(duration, () => from = target.localScale, t =>
            {
                float amount = strength * (1f - t) * (float)Math.Sin(Math.PI * t * vibrato * duration);
                Vector3 dir = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
                target.localScale = t >= 1f ? from : from + dir * amount;
            });
        }

        // Swings the scale towards from + punch and back, vibrato times over the duration,
        // each swing smaller.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(duration, () => from = target.localScale,
                t => target.localScale = from + punch * ((1f - t) * (float)Math.Sin(Math.PI * t * vibrato)));
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(duration, () => from = target.color.a, t =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * Tweener.OutQuad(t);
                target.color = c;
            });
        }
    }
}
