// Stand-in for DOTween (DG.Tweening): the tweens that the project calls, advanced on the engine stand-in's
// frame clock (EngineHost.Step calls DOTween.Tick once a frame), moving their values linearly and calling
// OnComplete when done. A tween whose target has been destroyed is killed without completing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract partial class Tween
    {
        internal object target;
        internal float delay, elapsed;
        internal bool autoKill = true, complete, killed;
        internal TweenCallback onComplete;
        internal Sequence owner;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !this.complete) { Advance(float.MaxValue / 4); }
            killed = true;
            DOTween.active.Remove(this);
        }

        internal abstract void Advance(float dt);

        protected void Complete()
        {
            complete = true;
            onComplete?.Invoke();
            if (autoKill && owner == null) Kill();
        }
    }

    public partial class Tweener : Tween
    {
        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        bool started;

        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.begin = begin; this.apply = apply;
            DOTween.active.Add(this);
        }

        internal override void Advance(float dt)
        {
            if (killed || complete) return;
            elapsed += dt;
            if (elapsed < delay) return;
            if (!started) { started = true; begin?.Invoke(); }
            // Progress is linear and the raw fraction goes straight to apply; real DOTween eases
            // tweens by default (OutQuad), which this stub does not do.
            float t = duration <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / duration);
            apply(t);
            if (t >= 1) Complete();
        }
    }

    /// <summary>Inserted tweens play from their insertion time; OnComplete follows the last of them.</summary>
    public sealed partial class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();

        internal Sequence() { DOTween.active.Add(this); }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.active.Remove(t);
            t.owner = this;
            t.delay += atPosition;
            tweens.Add(t);
            if (complete && !killed) complete = false;
            return this;
        }

        internal override void Advance(float dt)
        {
            if (killed) return;
            foreach (var t in tweens.ToList())
            {
                if (t.target is UnityEngine.Object o && !o) t.killed = true;
                t.Advance(dt);
            }
            if (!complete && tweens.All(t => t.complete || t.killed)) Complete();
        }
    }

    public static partial class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => new Sequence();
        public static int KillAll(bool complete = false)
        {
            int n = active.Count;
            foreach (var t in active.ToList()) t.Kill(complete);
            active.Clear();
            return n;
        }
        public static int Kill(object target, bool complete = false)
        {
            var hit = active.Where(t => ReferenceEquals(t.target, target)).ToList();
            foreach (var t in hit) t.Kill(complete);
            return hit.Count;
        }

        internal static void Tick(float dt)
        {
            foreach (var t in active.ToList())
            {
                if (t.target is UnityEngine.Object o && !o) { t.Kill(); continue; }
                if (!EngineHost.Guard(() => t.Advance(dt))) t.Kill();
            }
        }
    }

    public static partial class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
    }

    public static partial class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        static Tweener Move(Transform target, float duration, Func<Vector3> from, Func<Vector3, Vector3> to, Action<Vector3> set)
        {
            Vector3 start = Vector3.zero, end = Vector3.zero;
            return new Tweener(target, duration, () => { start = from(); end = to(start); }, t => set(Vector3.Lerp(start, end, t)));
        }

        static Tweener Blend(Transform target, Vector3 by, float duration, Action<Vector3> add)
        {
            Vector3 applied = Vector3.zero;
            return new Tweener(target, duration, null, t => { add(by * t - applied); applied = by * t; });
        }

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration) =>
            Blend(target, byValue, duration, d => target.position += d);
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration) =>
            Blend(target, byValue, duration, d => target.localPosition += d);
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Move(target, duration, () => target.position, s => endValue, v => target.position = v);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Move(target, duration, () => target.localPosition, s => new Vector3(s.x, endValue, s.z), v => target.localPosition = v);
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Move(target, duration, () => target.localScale, s => endValue, v => target.localScale = v);
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(Vector3.one * endValue, duration);
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            Move(target, duration, () => target.localScale, s => new Vector3(endValue, s.y, s.z), v => target.localScale = v);

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.color.a,
                t => { var c = target.color; c.a = Mathf.Lerp(start, endValue, t); target.color = c; });
        }
    }

    /// <summary>An animation set up in the inspector; here a position shake of the object it sits on.</summary>
    public partial class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 0.1f;
        public Vector3 endValueV3 = new Vector3(0.1f, 0.1f, 0);
        Tweener tween;

        public void DORestart()
        {
            tween?.Kill(true);
            Vector3 origin = Vector3.zero;
            // DORestart here always builds a random position shake from endValueV3 and duration,
            // whatever the inspector chose, whereas DOTween's DORestart replays the animation
            // configured on the component.
            tween = new Tweener(transform, duration, () => origin = transform.localPosition, t =>
                transform.localPosition = t >= 1 ? origin
                    : origin + Vector3.Scale(endValueV3, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0)) * (1 - t));
        }
    }
}
