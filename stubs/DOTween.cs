// Stand-in for DOTween: tweens that move with the frames, stepped by a hidden behaviour. Only the
// members that src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        readonly float duration;
        readonly Func<Action<float>> start;
        Action<float> apply;
        float time;
        TweenCallback complete;

        // start takes the start value when the tween starts, and gives what sets the value k of the way
        internal Tween(float duration, Func<Action<float>> start)
        {
            this.duration = duration;
            this.start = start;
        }

        public Tween OnComplete(TweenCallback action)
        {
            complete = action;
            return this;
        }

        // true once finished, when OnComplete's action has run
        internal bool Step(float dt)
        {
            if (!Advance(dt)) return false;
            complete?.Invoke();
            return true;
        }

        internal virtual bool Advance(float dt)
        {
            apply ??= start();
            time += dt;
            // Progress is linear here; DOTween eases tweens with OutQuad by default.
            apply(Math.Min(1, time / duration));
            return time >= duration;
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        internal Sequence() : base(0, null) { }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            parts.Add(t);
            return this;
        }

        internal override bool Advance(float dt)
        {
            if (parts.Count > 0 && parts[0].Step(dt)) parts.RemoveAt(0);
            return parts.Count == 0;
        }
    }

    public static class DOTween
    {
        class Runner : MonoBehaviour
        {
            internal readonly List<Tween> tweens = new List<Tween>();

            void Update()
            {
                foreach (Tween t in tweens.ToArray())
                    if (t.Step(Time.deltaTime)) tweens.Remove(t);
            }
        }

        static Runner runner;

        internal static T Add<T>(T t) where T : Tween
        {
            if (!runner) runner = new GameObject("[DOTween]").AddComponent<Runner>();
            runner.tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t) { runner.tweens.Remove(t); }

        public static Sequence Sequence() => Add(new Sequence());
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform t, Vector3 to, float duration) => DOTween.Add(new Tween(duration, () =>
        {
            Vector3 from = t.position;
            return k => t.position = from + k * (to - from);
        }));

        public static Tween DOLocalRotate(this Transform t, Vector3 to, float duration) => DOTween.Add(new Tween(duration, () =>
        {
            Vector3 from = t.localEulerAngles;
            // Each Euler angle moves straight from its current value, so going from 350 to 0
            // sweeps back 350 degrees; DOTween's default RotateMode.Fast takes the shorter way.
            return k => t.localEulerAngles = from + k * (to - from);
        }));
    }
}
