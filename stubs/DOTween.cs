// Stand-in for the DOTween plug-in (DG.Tweening): tweens that run on the host's frame loop with the
// eases, loops, delays, relative and speed-based modes, callbacks, rewinds and kills the game uses. Not
// DOTween's code: written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InOutSine, OutBack, InOutBack, OutQuad }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        /// <summary>
        /// SetLink replaces this target with the GameObject. DOTween keeps the tween's own target
        /// and links it separately, so here DOKill or DORewind on the original component no longer
        /// finds a linked tween.
        /// </summary>
        internal object target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 from, to;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, speedBased, started, killed;
        internal TweenCallback onComplete;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && loops >= 0) { Begin(); Apply(loops % 2 == 0 && loopType == LoopType.Yoyo ? 0 : 1); onComplete?.Invoke(); }
            killed = true;
        }

        void Begin()
        {
            if (started) return;
            started = true;
            if (get == null) return;
            from = get();
            if (relative) to = from + to;
            if (speedBased) duration = (to - from).magnitude / duration;
        }

        void Apply(float t) { set?.Invoke(from + (to - from) * Eval(t)); }

        float Eval(float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
                    t -= 2; return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                default: return -t * (t - 2);
            }
        }

        internal void Update(float dt)
        {
            if (target is UnityEngine.Object o && !o) { killed = true; return; }
            elapsed += dt;
            if (elapsed < delay) return;
            Begin();
            var time = elapsed - delay;
            if (loops >= 0 && time >= duration * loops) { Kill(true); return; }
            if (duration <= 0) return;
            var loop = (int)(time / duration);
            var t = time / duration - loop;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            var t = new Tweener { target = target, get = get, set = set, to = to, duration = duration };
            tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(null, () => new Vector3(getter(), 0), v => setter(v.x), new Vector3(endValue, 0), duration);
        }

        internal static int Kill(object target, bool complete)
        {
            var found = tweens.Where(t => t.target == target && !t.killed).ToList();
            foreach (var t in found) t.Kill(complete);
            return found.Count;
        }

        /// <summary>
        /// DOTween's DORewind also pauses the tweens and resets their time. This one only sets each
        /// started tween back to its start value, so the tween goes on from its old elapsed time at
        /// the next Tick, and tweens still in their delay are left as they are.
        /// </summary>
        internal static int Rewind(object target)
        {
            var found = tweens.Where(t => t.target == target && !t.killed && t.started).ToList();
            foreach (var t in found) t.set?.Invoke(t.from);
            return found.Count;
        }

        internal static void Tick(float dt)
        {
            foreach (var t in tweens.ToList()) if (!t.killed) t.Update(dt);
            tweens.RemoveAll(t => t.killed);
        }

        internal static void KillAll() { tweens.Clear(); }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            var t = DOTween.Add(null, null, null, Vector3.zero, 0);
            t.delay = delay;
            t.onComplete = callback;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetSpeedBased<T>(this T t) where T : Tween { t.speedBased = true; return t; }
        /// <summary>The tween dies with the object.</summary>
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween { t.target = gameObject; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) { return DOTween.Add(t, () => t.localScale, v => t.localScale = v, endValue, duration); }
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) { return DOTween.Add(t, () => t.position, v => t.position = v, endValue, duration); }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) { return DOTween.Add(t, () => t.localPosition, v => t.localPosition = v, endValue, duration); }
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return DOTween.Add(t, () => new Vector3(t.localPosition.x, 0), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(endValue, 0), duration);
        }
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration) { return DOTween.Add(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration); }
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) { return DOTween.Add(g, () => new Vector3(g.alpha, 0), v => g.alpha = v.x, new Vector3(endValue, 0), duration); }
        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            return DOTween.Add(r, () => new Vector3(r.color.a, 0), v => r.color = new Color(r.color.r, r.color.g, r.color.b, v.x), new Vector3(endValue, 0), duration);
        }
        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return DOTween.Add(g, () => new Vector3(g.color.a, 0), v => g.color = new Color(g.color.r, g.color.g, g.color.b, v.x), new Vector3(endValue, 0), duration);
        }
        public static Tweener DOMaxVisibleCharacters(this TMPro.TMP_Text text, int endValue, float duration)
        {
            return DOTween.Add(text, () => new Vector3(text.maxVisibleCharacters, 0), v => text.maxVisibleCharacters = (int)Math.Round(v.x), new Vector3(endValue, 0), duration);
        }
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
        public static int DORewind(this Component target) { return DOTween.Rewind(target); }
    }
}
