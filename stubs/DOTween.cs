// Small working replacement for DOTween, not DOTween itself: the tweens that the game's scripts
// start, each going from the value at its start to its end value on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only these three eases exist here, and Unset runs linear. DOTween has many more eases and
    /// uses OutQuad when none is set.
    /// </summary>
    public enum Ease { Unset, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal static readonly List<Tween> All = new List<Tween>();
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float time, delay;
        int loops = 1;
        LoopType loopType;
        Ease ease;
        Action onComplete;

        /// <summary>begin reads the start value when the delay is over and returns the setter of progress 0 to 1.</summary>
        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            // A tween with a duration of zero or less is applied at once and never stepped, so its
            // delay and any OnComplete set on it never run. DOTween still completes such a tween
            // and calls OnComplete.
            if (duration > 0)
                All.Add(this);
            else
                begin()(1);
        }

        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween OnComplete(Action action) { onComplete = action; return this; }

        internal static void StepAll(float deltaTime)
        {
            foreach (var tween in All.ToArray())
                tween.Step(deltaTime);
        }

        void Step(float deltaTime)
        {
            if (!target)
            {
                All.Remove(this);
                return;
            }
            time += deltaTime;
            if (time < delay)
                return;
            if (apply == null)
                apply = begin();
            float cycles = (time - delay) / duration;
            int cycle = (int)cycles;
            // loops -1 runs for ever.
            bool done = loops != -1 && cycle >= loops;
            float p = done ? 1 : cycles - cycle;
            if (done)
                cycle = loops - 1;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
                p = 1 - p;
            const float s = 1.70158f;
            if (ease == Ease.InBack)
                p = p * p * ((s + 1) * p - s);
            else if (ease == Ease.OutBack)
                p = (p - 1) * (p - 1) * ((s + 1) * (p - 1) + s) + 1;
            apply(p);
            if (done)
            {
                All.Remove(this);
                onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tween To(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration) =>
            new Tween(target, duration, () => { float from = get(); return p => set(from + (end - from) * p); });

        static Tween To(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            new Tween(target, duration, () => { var from = get(); return p => set(from + p * (end - from)); });

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration) =>
            To(target, () => target.color.a, a => target.color.a = a, endValue, duration);

        public static Tween DOFade(this Image target, float endValue, float duration) =>
            To(target, () => target.color.a, a => target.color.a = a, endValue, duration);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tween DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOScaleX(this Transform target, float endValue, float duration) =>
            To(target, () => target.localScale.x, x => target.localScale.x = x, endValue, duration);

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration) =>
            To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration) =>
            To(target, () => target.localPosition.x, x => target.localPosition.x = x, endValue, duration);

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration) =>
            To(target, () => target.localPosition.y, y => target.localPosition.y = y, endValue, duration);
    }
}
