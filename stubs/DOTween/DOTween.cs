// Stand-in for the DOTween tweening library (not its code): the tweens that src/ starts, run on
// scaled frame time by one kept object's Update, with delay, ease, From(), Yoyo loops and
// OnComplete. A tween ends on exactly its end value, goes on while its target is inactive and is
// dropped when its target is destroyed or DOKill is called on it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear, InSine, OutSine, InBack, OutBack, OutQuart }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool started;
        internal Action begin, from;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetDelay(float d) { delay = d; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener SetLoops(int count, LoopType type) { loops = count; loopType = type; return this; }
        /// <summary>Starts at once from the given value and goes to the current one.</summary>
        public Tweener From() { from(); return this; }

        /// <summary>Moves the tween on by dt; true once it has ended.</summary>
        internal bool Advance(float dt)
        {
            if (target == null) return true;
            elapsed += dt;
            float t = elapsed - delay;
            if (t < 0) return false;
            if (!started) { started = true; begin(); }
            if (loops >= 0 && t >= duration * loops)
            {
                apply(1);
                if (onComplete != null) onComplete();
                return true;
            }
            int cycle = (int)(t / duration);
            float f = t / duration - cycle;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) f = 1 - f;
            apply(Eased(f));
            return false;
        }

        float Eased(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutQuart: t -= 1; return 1 - t * t * t * t;
                default: return t * (2 - t);
            }
        }
    }

    /// <summary>The object whose Update runs every tween, kept across scenes.</summary>
    public class DOTween : MonoBehaviour
    {
        static DOTween runner;
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTween>();
            }
            T start = default(T);
            bool isFrom = false;
            Tweener tw = new Tweener { target = target, duration = duration };
            tw.begin = () => { if (!isFrom) start = get(); };
            tw.from = () => { isFrom = true; start = end; end = get(); set(start); };
            tw.apply = f => set(f == 1 ? end : f == 0 ? start : lerp(start, end, f));
            tweens.Add(tw);
            return tw;
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray()) if (t.Advance(Time.deltaTime)) tweens.Remove(t);
        }

        internal static Tweener Move(Transform t, Vector3 end, float duration, bool local)
        {
            return Add(t, () => local ? t.localPosition : t.position, v => { if (local) t.localPosition = v; else t.position = v; }, end, duration, Vector3.LerpUnclamped);
        }

        /// <summary>One axis (0 x, 1 y, 2 z) of a vector, the others left as they are.</summary>
        internal static Tweener Axis(Transform t, Func<Transform, Vector3> get, Action<Transform, Vector3> set, int axis, float end, float duration)
        {
            return Add(t, () => Get(get(t), axis), v => { Vector3 p = get(t); if (axis == 0) p.x = v; else if (axis == 1) p.y = v; else p.z = v; set(t, p); }, end, duration, (a, b, f) => a + (b - a) * f);
        }

        internal static int Kill(UnityEngine.Object target) { return tweens.RemoveAll(t => t.target == target); }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        /// <summary>Random offsets that fade out and end where the value began.</summary>
        internal static Tweener Shake(Transform t, Func<Vector3> get, Action<Vector3> set, float duration, float strength)
        {
            Vector3 origin = Vector3.zero;
            Tweener tw = Add(t, get, set, Vector3.zero, duration, (a, b, f) => a);
            tw.ease = Ease.Linear;
            tw.begin = () => origin = get();
            tw.apply = f => set(f >= 1 ? origin : origin + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * strength * (1 - f));
            return tw;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) { return DOTween.Move(t, endValue, duration, false); }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) { return DOTween.Move(t, endValue, duration, true); }
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) { return DOTween.Axis(t, k => k.position, (k, v) => k.position = v, 0, endValue, duration); }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) { return DOTween.Axis(t, k => k.position, (k, v) => k.position = v, 1, endValue, duration); }
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) { return DOTween.Axis(t, k => k.localPosition, (k, v) => k.localPosition = v, 0, endValue, duration); }
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) { return DOTween.Axis(t, k => k.localScale, (k, v) => k.localScale = v, 0, endValue, duration); }
        public static int DOKill(this Component t) { return DOTween.Kill(t); }
        public static Tweener DOScale(this Transform t, float endValue, float duration) { return t.DOScale(new Vector3(endValue, endValue, endValue), duration); }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Add(t, () => t.localScale, v => t.localScale = v, endValue, duration, Vector3.LerpUnclamped);
        }

        /// <summary>
        /// In this stub vibrato is ignored and every frame takes a fresh random offset scaled by
        /// strength and fading to zero, while DOTween uses vibrato to set how often it shakes.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato)
        {
            return DOTween.Shake(t, () => t.position, v => t.position = v, duration, strength);
        }

        /// <summary>
        /// In this stub vibrato and randomness are both ignored, while DOTween uses them for how
        /// often and how randomly it shakes.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness)
        {
            return DOTween.Shake(t, () => t.rotation.euler, v => t.rotation = Quaternion.Euler(v), duration, strength);
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            return DOTween.Add(m, () => m.color, c => m.color = c, endValue, duration, Color.LerpUnclamped);
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return DOTween.Add(g, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), endValue, duration, (a, b, f) => a + (b - a) * f);
        }
    }
}
