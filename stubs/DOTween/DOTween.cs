// Stand-in for the DOTween tweening library (DG.Tweening): only the members src/ calls, with real
// tweening. Tweens advance in scaled time (Time.deltaTime), stepped by a hidden "[DOTween]" object
// kept across scene loads. Every ease is linear and every loop a yoyo (the only ones the game names).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Yoyo }

    public enum Ease { Linear }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
            => new Tweener(target, false, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => new Tweener(target, true, endValue, duration);
    }

    // The hidden object that steps every playing tween once per frame.
    internal class DOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween tween in Tween.playing.ToArray())
                if (tween.Advance(Time.deltaTime) != -1f)
                    Tween.playing.Remove(tween);
        }
    }

    public abstract class Tween
    {
        internal static readonly List<Tween> playing = new List<Tween>();
        static DOTweenDriver driver;

        // A new tween plays by itself from the next update; the driver is remade once it is gone.
        internal Tween()
        {
            if (!driver)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenDriver>();
            }
            playing.Add(this);
        }

        // Stops the tween where it is.
        public void Kill() => playing.Remove(this);

        // Moves the tween on by deltaTime seconds. Gives back -1 while it is still playing, the time
        // left over once it has completed, or NaN when its target was destroyed: it is dropped.
        internal abstract float Advance(float deltaTime);
    }

    public class Tweener(Transform target, bool scale, Vector3 endValue, float duration) : Tween
    {
        int loops = 1;
        Vector3? startValue;
        float elapsed;

        // count passes in all (a yoyo pass goes one way); -1 loops forever.
        public Tweener SetLoops(int count, LoopType loopType)
        {
            loops = count < 0 ? int.MaxValue : Math.Max(count, 1);
            return this;
        }

        public Tweener SetEase(Ease ease) => this;

        internal override float Advance(float deltaTime)
        {
            if (!target) return float.NaN;
            // The start value is read when the tween starts playing, not when it is made.
            Vector3 from = startValue ??= scale ? target.localScale : target.position;
            elapsed += deltaTime;
            double passes = duration > 0f ? Math.Min(elapsed / duration, loops) : loops;
            int loop = (int)Math.Min(passes, loops - 1);
            float part = (float)(passes - loop);
            if (loop % 2 == 1) part = 1f - part;
            Vector3 value = from + (endValue - from) * part;
            if (scale) target.localScale = value; else target.position = value;
            return elapsed < duration * loops ? -1f : elapsed - duration * loops;
        }
    }

    // Plays its parts one after another; a callback runs when its turn comes.
    public class Sequence : Tween
    {
        readonly Queue<object> parts = new Queue<object>();

        public Sequence Append(Tween tween)
        {
            // A tween put in a sequence no longer plays by itself.
            playing.Remove(tween);
            parts.Enqueue(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            parts.Enqueue(callback);
            return this;
        }

        internal override float Advance(float deltaTime)
        {
            while (parts.Count > 0)
            {
                if (parts.Peek() is Tween tween && !((deltaTime = tween.Advance(deltaTime)) >= 0f)) return deltaTime;
                (parts.Dequeue() as TweenCallback)?.Invoke();
            }
            return deltaTime;
        }
    }
}
