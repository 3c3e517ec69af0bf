// Stand-in for DOTween (DG.Tweening): float tweens that advance with the engine's frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        InOutSine,
    }

    public enum LoopType
    {
        Yoyo,
    }

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback();

    public class Tween
    {
        internal DOGetter<float> getter;
        internal DOSetter<float> setter;
        internal float from;
        internal float to;
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal bool yoyo;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;
        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal bool started;
        internal bool killed;

        // Returns false once the tween is over.
        internal bool Step(float deltaTime)
        {
            if (killed || (!ReferenceEquals(target, null) && target == null))
            {
                return false;
            }
            if (!started)
            {
                started = true;
                from = getter();
                onStart?.Invoke();
            }
            elapsed += deltaTime;
            bool over = loops >= 0 && elapsed >= duration * loops;
            int loop = over ? loops - 1 : duration > 0 ? (int)(elapsed / duration) : 0;
            float t = over || duration <= 0 ? 1 : elapsed / duration - loop;
            if (yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            t = ease == Ease.InOutSine ? -(Mathf.Cos(Mathf.PI * t) - 1) / 2 : t * (2 - t);
            setter(from + (to - from) * t);
            onUpdate?.Invoke();
            return !over;
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            Tweener tween = new Tweener { getter = getter, setter = setter, to = endValue, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.Step(deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            Tweener tween = DOTween.To(() => target.localPosition.x, x => target.localPosition.x = x, endValue, duration);
            tween.target = target;
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.yoyo = loopType == LoopType.Yoyo;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Safe on null, as callers kill a tween they may never have made.
        public static void Kill(this Tween t, bool complete = false)
        {
            // The complete argument is ignored and the tween just stops where it is, unlike
            // DOTween, which with complete true first sets the target to its end value.
            if (t != null)
            {
                t.killed = true;
            }
        }
    }
}
