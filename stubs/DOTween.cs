// Stand-in for the DOTween tween library: one tween class, advanced once per frame by the host.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DG.Tweening.Core
{
    /// <summary>Reads the current value of a tweened property.</summary>
    public delegate T DOGetter<out T>();

    /// <summary>Writes a new value to a tweened property.</summary>
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    /// <summary>Callback run by a tween on update or on completion.</summary>
    public delegate void TweenCallback();

    /// <summary>Easing curves; OutQuad is the default.</summary>
    public enum Ease
    {
        Linear,
        InOutQuad,
        OutQuad,
        InOutBounce,
        Flash
    }

    /// <summary>How a rotation tween reaches its end angles.</summary>
    public enum RotateMode
    {
        FastBeyond360
    }

    /// <summary>
    /// A running tween. It captures its start values on its first update, advances by
    /// Time.deltaTime each frame, and on reaching its duration applies the end value, runs
    /// OnComplete once and is removed. A tween whose target was destroyed stops without callbacks.
    /// </summary>
    public class Tweener
    {
        private static readonly List<Tweener> _live = new List<Tweener>();

        private readonly Object _target;
        private readonly float _duration;
        private readonly System.Action _capture;
        private readonly System.Action<float> _apply;
        private float _elapsed;
        private bool _started;
        private bool _killed;
        internal Ease _ease = Ease.OutQuad;
        internal TweenCallback _onUpdate;
        internal TweenCallback _onComplete;

        static Tweener()
        {
            Engine.Updating += UpdateAll;
            Engine.Resetting += Clear;
        }

        /// <summary>
        /// Registers a tween: capture reads the start values, apply writes the value for an eased
        /// time (1 means the end value).
        /// </summary>
        internal Tweener(Object target, float duration, System.Action capture, System.Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _capture = capture;
            _apply = apply;
            _live.Add(this);
        }

        /// <summary>Advances every tween that existed when the frame's update began.</summary>
        private static void UpdateAll()
        {
            Tweener[] frame = _live.ToArray();
            foreach (Tweener tween in frame)
            {
                if (!tween._killed)
                    Engine.Call(tween.SafeStep);
            }
        }

        /// <summary>Drops all tweens.</summary>
        private static void Clear()
        {
            foreach (Tweener tween in _live)
                tween._killed = true;
            _live.Clear();
        }

        /// <summary>Removes this tween from the update list.</summary>
        private void Kill()
        {
            _killed = true;
            _live.Remove(this);
        }

        /// <summary>Steps this tween by one frame; a tween whose step throws is removed.</summary>
        private void SafeStep()
        {
            try
            {
                Step(Time.deltaTime);
            }
            catch
            {
                Kill();
                throw;
            }
        }

        /// <summary>Moves this tween on by dt seconds.</summary>
        private void Step(float dt)
        {
            if (!ReferenceEquals(_target, null) && _target == null)
            {
                Kill();
                return;
            }
            if (!_started)
            {
                _started = true;
                _capture();
            }
            _elapsed += dt;
            if (_elapsed >= _duration)
            {
                Kill();
                _apply(1f);
                _onUpdate?.Invoke();
                _onComplete?.Invoke();
                return;
            }
            _apply(Evaluate(_ease, _elapsed / _duration));
            _onUpdate?.Invoke();
        }

        /// <summary>Eased value of t (0..1).</summary>
        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default:
                    // Linear, and Flash too: this host shows no flashes.
                    return t;
            }
        }

        /// <summary>Standard bounce-out curve.</summary>
        private static float OutBounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d)
                return n * t * t;
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }

    /// <summary>Value tweens with no target.</summary>
    public static class DOTween
    {
        /// <summary>Tweens a float from the getter's value to endValue through the setter.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(null, duration, () => from = getter(), t => setter(from * (1f - t) + endValue * t));
        }
    }

    /// <summary>Chain settings on a tween; each returns the tween.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>Sets the easing curve.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
        {
            t._ease = ease;
            return t;
        }

        /// <summary>Sets the callback run once when the tween ends.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tweener
        {
            t._onComplete = action;
            return t;
        }

        /// <summary>Sets the callback run after every update.</summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tweener
        {
            t._onUpdate = action;
            return t;
        }
    }

    /// <summary>Tweens on Transform.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position to endValue.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.position,
                t => target.position = Lerp(from, endValue, t));
        }

        /// <summary>Moves the world y to endValue.</summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.position.y, t =>
            {
                Vector3 p = target.position;
                p.y = from * (1f - t) + endValue * t;
                target.position = p;
            });
        }

        /// <summary>Moves the local position to endValue.</summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.localPosition,
                t => target.localPosition = Lerp(from, endValue, t));
        }

        /// <summary>Moves the local y to endValue.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.localPosition.y, t =>
            {
                Vector3 p = target.localPosition;
                p.y = from * (1f - t) + endValue * t;
                target.localPosition = p;
            });
        }

        /// <summary>Scales localScale to endValue.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.localScale,
                t => target.localScale = Lerp(from, endValue, t));
        }

        /// <summary>
        /// Turns the world rotation from its Euler angles to endValue through every angle between,
        /// so full turns in endValue are made.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.eulerAngles,
                t => target.eulerAngles = Lerp(from, endValue, t));
        }

        /// <summary>
        /// Moves the position to endValue while y bounces numJumps times up to jumpPower.
        /// </summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.position, t =>
            {
                Vector3 p = Lerp(from, endValue, t);
                if (t < 1f)
                    p.y += jumpPower * Mathf.Abs(Mathf.Sin(Mathf.PI * numJumps * t));
                target.position = p;
            });
        }

        /// <summary>
        /// Shakes the local rotation by random offsets up to strength degrees, vibrato times per
        /// second; randomness (0..180) is how far each new direction may turn away from the reverse
        /// of the last. Ends at the start rotation.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90)
        {
            Quaternion from = Quaternion.identity;
            Vector3 direction = Vector3.up;
            int shake = -1;
            return new Tweener(target, duration, () => from = target.localRotation, t =>
            {
                if (t >= 1f)
                {
                    target.localRotation = from;
                    return;
                }
                int now = Mathf.FloorToInt(t * duration * vibrato);
                if (now != shake)
                {
                    shake = now;
                    Vector3 turn = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                    direction = (direction * -1f + turn * (randomness / 180f)).normalized;
                }
                float amount = strength * (1f - t);
                target.localRotation = from * Quaternion.Euler(direction * amount);
            });
        }

        /// <summary>Linear blend that is exact at t = 0 and t = 1.</summary>
        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a * (1f - t) + b * t;
        }
    }

    /// <summary>Tweens on UI graphics.</summary>
    public static class DOTweenModuleUI
    {
        /// <summary>Fades the image color to endValue.</summary>
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = endValue;
            return new Tweener(target, duration, () => from = target.color, t => target.color = Blend(from, endValue, t));
        }

        /// <summary>Fades the text color to endValue.</summary>
        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            Color from = endValue;
            return new Tweener(target, duration, () => from = target.color, t => target.color = Blend(from, endValue, t));
        }

        /// <summary>Linear color blend that is exact at t = 0 and t = 1.</summary>
        private static Color Blend(Color a, Color b, float t)
        {
            return new Color(a.r * (1f - t) + b.r * t, a.g * (1f - t) + b.g * t, a.b * (1f - t) + b.b * t, a.a * (1f - t) + b.a * t);
        }
    }
}
