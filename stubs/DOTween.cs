// Stand-in for the DOTween tweening plug-in (DG.Tweening): tweens interpolate frame by frame on the
// game's scaled time; DOVirtual.DelayedCall runs on unscaled time. Only the calls the game makes.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only four eases exist here; DOTween defines many more.
    /// </summary>
    public enum Ease { OutQuad, Linear, InOutSine, OutExpo }

    /// <summary>
    /// DOTween also has an Incremental loop type, which is missing here.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, begun;
        internal Action begin, complete;
        internal Action<float> apply;

        internal Tween(float duration, Action begin, Action<float> apply)
        {
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTween.tweens.Add(this);
        }

        internal static float Eased(Ease ease, float p) => ease switch
        {
            Ease.Linear => p,
            Ease.InOutSine => -(MathF.Cos(MathF.PI * p) - 1) / 2,
            Ease.OutExpo => p >= 1 ? 1 : 1 - MathF.Pow(2, -10 * p),
            _ => 1 - (1 - p) * (1 - p),
        };

        internal void Begin()
        {
            if (begun) return;
            begun = true;
            begin?.Invoke();
        }

        // Advances by dt and applies the value; true once the last loop has ended.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            // The margin keeps float sums of frame times from missing the end by a frame.
            float t = elapsed - delay + 1e-4f;
            if (t < 0) return false;
            Begin();
            bool done = loops >= 0 && t >= duration * loops;
            int loop = done ? loops - 1 : (int)(t / duration);
            float p = done ? 1 : (t - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            apply?.Invoke(Eased(ease, p));
            if (done) complete?.Invoke();
            return done;
        }
    }

    /// <summary>
    /// This Sequence offers only Append; DOTween's also has Join, Insert, Prepend and callbacks.
    /// </summary>
    public class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> children = new List<(float, Tween)>();

        internal Sequence() : base(0, null, null)
        {
            apply = p =>
            {
                foreach (var (start, tween) in children)
                {
                    if (p * duration < start) continue;
                    tween.Begin();
                    tween.apply(Eased(tween.ease, Mathf.Clamp01((p * duration - start) / tween.duration)));
                }
            };
        }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            children.Add((duration, t));
            duration += t.duration;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static Tween To(Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            Color from = default;
            return new Tween(duration, () => from = getter(), p => setter(Color.Lerp(from, endValue, p)));
        }

        internal static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray())
                if (tweens.Contains(t) && t.Advance(t.unscaled ? unscaledDeltaTime : deltaTime)) tweens.Remove(t);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, Action callback) =>
            new Tween(0, null, null) { delay = delay, unscaled = true, complete = callback };
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOColor(this Material m, Color endValue, float duration) =>
            DOTween.To(() => m.color, c => m.color = c, endValue, duration);

        public static Tween DOFade(this Image image, float endValue, float duration)
        {
            float from = 0;
            return new Tween(duration, () => from = image.color.a, p =>
            {
                var c = image.color;
                c.a = Mathf.Lerp(from, endValue, p);
                image.color = c;
            });
        }

        public static Tween DOFillAmount(this Image image, float endValue, float duration)
        {
            float from = 0;
            return new Tween(duration, () => from = image.fillAmount, p => image.fillAmount = Mathf.Lerp(from, endValue, p));
        }

        public static Tween DOMove(this Transform transform, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tween(duration, () => from = transform.position, p => transform.position = Vector3.Lerp(from, endValue, p));
        }
    }
}
