// Stand-in for DOTween (DG.Tweening): tweens and sequences advance with game time from a hidden
// updater behaviour, as DOTween's own do: delay, appended tweens in order, callbacks at their place,
// OnComplete, loops (-1 forever; Restart, Yoyo, Incremental) and Kill. A tween whose target was
// destroyed is dropped. Every ease plays as linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InOutExpo, OutBounce }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool killed;

        internal abstract bool Alive { get; }

        // Puts the tween at a time of its loop; increments counts the loops an Incremental tween adds.
        internal abstract void Goto(float time, int increments);

        // Moves the tween on by dt; false once it has completed, was killed or lost its target.
        internal bool Advance(float dt)
        {
            if (killed || !Alive) return false;
            elapsed += dt;
            float time = elapsed - delay;
            if (time < 0) return true;
            int loop = duration > 0 ? (int)(time / duration) : int.MaxValue;
            bool done = loops >= 0 && loop >= loops;
            if (done) loop = loops - 1;
            float local = done ? duration : time - loop * duration;
            Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local, loopType == LoopType.Incremental ? loop : 0);
            if (done)
            {
                killed = true;
                onComplete?.Invoke();
            }
            return !killed;
        }
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        Vector3 startValue;
        bool begun;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            DOTween.Add(this);
        }

        internal override bool Alive { get { return target; } }

        // The start value is read when the tween first plays.
        internal override void Goto(float time, int increments)
        {
            if (!begun)
            {
                begun = true;
                startValue = getter();
            }
            float progress = duration > 0 ? time / duration : 1;
            setter(startValue + (endValue - startValue) * (progress + increments));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        float last = -1;

        internal Sequence() { DOTween.Add(this); }

        internal override bool Alive { get { return items.TrueForAll(item => item.tween == null || item.tween.Alive); } }

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            items.Add((duration, tween, null));
            duration += tween.duration;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        internal override void Goto(float time, int increments)
        {
            if (time < last) last = -1;
            foreach (var (at, tween, callback) in items)
            {
                if (time < at) break;
                if (tween != null) tween.Goto(Math.Min(time - at, tween.duration), increments);
                else if (last < at) callback();
            }
            last = time;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject updater;

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween tween)
        {
            tweens.Add(tween);
            if (updater) return;
            updater = new GameObject("[DOTween]");
            updater.AddComponent<DOTweenComponent>();
            UnityEngine.Object.DontDestroyOnLoad(updater);
        }

        internal static void Remove(Tween tween) { tweens.Remove(tween); }

        internal static void Update(float dt)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (!tween.Advance(dt)) tweens.Remove(tween);
            }
        }
    }

    // The hidden behaviour that moves every tween on each frame.
    class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Tweens play as soon as they are made.
        public static T Play<T>(this T t) where T : Tween { return t; }

        // The scripts only kill without completing.
        public static void Kill(this Tween t, bool complete = false) { t.killed = true; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The Euler angles are tweened component by component, so going from 350 to 10 degrees
            // turns back through 180, unlike DOTween's RotateMode.Fast, which takes the shortest
            // way.
            return new Tweener(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);
        }
    }
}
