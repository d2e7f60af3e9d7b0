// Small working replacement of the DOTween tween library (namespace DG.Tweening), written from the calls
// the game's scripts make: linear tweens of positions, rotations and scales, relative ends, yoyo loops
// and sequences. A behaviour of its own, made by Init or on first use, plays the tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour { ErrorsOnly }

    public enum LoopType { Yoyo }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenPlayer player;

        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly) => MakePlayer();

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            Play(new Tweener(getter, setter, endValue, duration));

        public static Sequence Sequence() => Play(new Sequence());

        /// <summary>Makes the behaviour that plays the tweens, again once its scene is gone.</summary>
        static void MakePlayer()
        {
            if (player != null && !player.gameObject.destroyed) return;
            tweens.Clear();
            player = new GameObject("[DOTween]").AddComponent<TweenPlayer>();
        }

        static T Play<T>(T tween) where T : Tween
        {
            MakePlayer();
            tweens.Add(tween);
            return tween;
        }

        /// <summary>A tween put into a sequence plays only through it.</summary>
        internal static void Remove(Tween tween) => tweens.Remove(tween);

        internal static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
                if (tween.Advance(deltaTime)) tweens.Remove(tween);
        }
    }

    class TweenPlayer : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }

    public abstract class Tween
    {
        internal float duration;
        internal bool relative;
        internal bool begun;
        float elapsed;
        int loops = 1;
        bool yoyo;

        public Tween SetRelative()
        {
            relative = true;
            return this;
        }

        /// <summary>-1 loops forever; with Yoyo every other loop plays backwards.</summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            yoyo = loopType == LoopType.Yoyo;
            return this;
        }

        /// <summary>Moves the time on; true once the last loop has finished.</summary>
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            bool done = loops >= 0 && elapsed >= duration * loops;
            float time = done ? duration * loops : elapsed;
            int loop = duration > 0 ? (int)(time / duration) : 0;
            float local = time - loop * duration;
            if (done && loop > 0)
            {
                loop--;
                local = duration;
            }
            Goto(yoyo && loop % 2 == 1 ? duration - local : local);
            return done;
        }

        /// <summary>Shows the tween at a time within one loop; the start value is taken the first time.</summary>
        internal void Goto(float time)
        {
            if (!begun)
            {
                begun = true;
                Begin();
            }
            Evaluate(time);
        }

        internal virtual void Begin() { }

        internal abstract void Evaluate(float time);
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        Vector3 start, end;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            end = endValue;
            this.duration = duration;
        }

        internal override void Begin()
        {
            start = getter();
            if (relative) end = start + end;
        }

        internal override void Evaluate(float time) => setter(start + (end - start) * (duration > 0 ? time / duration : 1));
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> steps = new List<(float at, Tween tween)>();
        float lastAt;

        public Sequence Append(Tween tween) => Insert(duration, tween);

        /// <summary>Starts with the tween added last.</summary>
        public Sequence Join(Tween tween) => Insert(lastAt, tween);

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.Remove(tween);
            steps.Add((atPosition, tween));
            lastAt = atPosition;
            duration = Math.Max(duration, atPosition + tween.duration);
            return this;
        }

        public float Duration() => duration;

        internal override void Evaluate(float time)
        {
            foreach (var (at, tween) in steps)
                if (tween.begun || time >= at) tween.Goto(Math.Clamp(time - at, 0, tween.duration));
        }
    }

    /// <summary>The tweens of a transform's position, rotation (euler angles) and scale.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(() => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            DOTween.To(() => target.position, v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0, 0), duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            DOTween.To(() => target.position, v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue, 0), duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            DOTween.To(() => target.localScale, v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z), new Vector3(0, endValue, 0), duration);
    }
}
