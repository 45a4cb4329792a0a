// Stand-in for the DOTween tweening library (DG.Tweening): only the members src/ calls, with real
// tweening. Tweens advance in scaled time (Time.deltaTime), stepped by a hidden "[DOTween]" object
// kept across scene loads. Every ease is linear (Ease.Linear is the only one the game names).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Yoyo,
    }

    public enum Ease
    {
        Linear,
    }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();
        static DOTweenDriver driver;

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        // A new tween starts playing by itself on the next update.
        internal static T Play<T>(T tween) where T : Tween
        {
            if (!driver)
            {
                // The driver is gone only when the engine dropped every object; tweens made before
                // that have nothing left to move.
                playing.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenDriver>();
            }
            playing.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            playing.Remove(tween);
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in playing.ToArray())
            {
                if (!playing.Contains(tween))
                {
                    continue;
                }
                bool done;
                try
                {
                    // A tween whose target was destroyed is dropped.
                    done = tween.TargetDestroyed() || tween.Advance(deltaTime) >= 0f;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                }
                if (done)
                {
                    playing.Remove(tween);
                }
            }
        }
    }

    // The hidden object that steps every playing tween once per frame.
    internal class DOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }

    public abstract class Tween
    {
        internal Tween()
        {
        }

        // Moves the tween on by deltaTime seconds. Gives back the time left over once it has
        // completed, or -1 while it is still playing.
        internal abstract float Advance(float deltaTime);

        internal abstract bool TargetDestroyed();
    }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        readonly float duration;
        internal int loops = 1;
        internal bool yoyo;
        bool started;
        Vector3 startValue;
        float elapsed;

        internal Tweener(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override bool TargetDestroyed()
        {
            return !target;
        }

        internal override float Advance(float deltaTime)
        {
            if (!started)
            {
                // The start value is read when the tween starts playing, not when it is made.
                started = true;
                startValue = getter();
            }
            elapsed += deltaTime;
            float total = duration * loops;
            if (elapsed < total)
            {
                setter(ValueAt(elapsed));
                return -1f;
            }
            setter(ValueAt(total));
            return elapsed - total;
        }

        Vector3 ValueAt(float time)
        {
            int loop = duration > 0f ? (int)(time / duration) : loops;
            float part = duration > 0f ? time / duration - loop : 1f;
            if (loop >= loops)
            {
                loop = loops - 1;
                part = 1f;
            }
            // A yoyo loop runs every second pass backwards.
            if (yoyo && loop % 2 == 1)
            {
                part = 1f - part;
            }
            return startValue + (endValue - startValue) * part;
        }
    }

    // Plays its parts one after another; a callback runs when its turn comes.
    public class Sequence : Tween
    {
        readonly List<object> parts = new List<object>();
        int current;

        internal Sequence()
        {
        }

        public Sequence Append(Tween tween)
        {
            // A tween put in a sequence no longer plays by itself.
            DOTween.Remove(tween);
            parts.Add(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            parts.Add(callback);
            return this;
        }

        internal override bool TargetDestroyed()
        {
            for (int i = current; i < parts.Count; i++)
            {
                Tween tween = parts[i] as Tween;
                if (tween != null && tween.TargetDestroyed())
                {
                    return true;
                }
            }
            return false;
        }

        internal override float Advance(float deltaTime)
        {
            while (current < parts.Count)
            {
                Tween tween = parts[current] as Tween;
                if (tween != null)
                {
                    deltaTime = tween.Advance(deltaTime);
                    if (deltaTime < 0f)
                    {
                        return -1f;
                    }
                    current++;
                }
                else
                {
                    TweenCallback callback = (TweenCallback)parts[current];
                    current++;
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
            return deltaTime;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(new Tweener(target, () => target.position, v => target.position = v, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration));
        }
    }

    public static class TweenSettingsExtensions
    {
        // count passes in all (a yoyo pass goes one way); -1 loops forever.
        public static T SetLoops<T>(this T tween, int count, LoopType loopType) where T : Tweener
        {
            tween.loops = count < 0 ? int.MaxValue : Math.Max(count, 1);
            tween.yoyo = loopType == LoopType.Yoyo;
            return tween;
        }

        // Every tween here is linear already.
        public static T SetEase<T>(this T tween, Ease ease) where T : Tweener
        {
            return tween;
        }
    }
}
