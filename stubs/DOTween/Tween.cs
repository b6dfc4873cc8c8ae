// Stand-in for DOTween (DG.Tweening): tweens and sequences, moved each frame by DOTween's hidden driver.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear, OutBack }

    public enum PathType { Linear }

    public enum PathMode { TopDown2D }

    public enum RotateMode { Fast }

    public class Tween
    {
        public TweenCallback onComplete;
        readonly UnityEngine.Object _target;
        readonly float _duration;
        // Reads the start value when the tween starts and gives the setter for the eased progress.
        readonly Func<Action<float>> _start;
        Action<float> _set;
        Ease _ease;
        float _delay, _elapsed;
        bool _playing = true, _complete, _killed;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> start)
        {
            _target = target;
            _duration = duration;
            _start = start;
            DOTween.Add(this);
        }

        public Tween SetEase(Ease ease) { _ease = ease; return this; }

        public Tween SetDelay(float delay) { _delay = delay; return this; }

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        public void Kill() { _killed = true; }

        public bool IsPlaying() { return _playing && !_complete && !_killed; }

        public void Play() { _playing = true; }

        // Back to the start values, paused.
        public void Rewind(bool includeDelay = true)
        {
            Restore();
            _playing = false;
        }

        internal virtual void Restore()
        {
            _elapsed = 0;
            _complete = false;
            _set?.Invoke(0);
        }

        // True once the tween is over: completed (OnComplete called), killed, or its target destroyed.
        internal bool Step(float dt)
        {
            if (_killed || _target is not null && _target == null) return true;
            if (!_playing) return false;
            _elapsed += dt;
            if (_elapsed < _delay || !Advance(dt)) return _killed;
            _complete = true;
            onComplete?.Invoke();
            return true;
        }

        internal bool complete { get { return _complete; } }

        protected virtual bool Advance(float dt)
        {
            _set ??= _start();
            float t = _duration > 0 ? Math.Min(1f, (_elapsed - _delay) / _duration) : 1f;
            _set(_ease == Ease.Linear ? t : _ease == Ease.OutBack ? (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f) + 1 : t * (2 - t));
            return t >= 1;
        }
    }

    // Plays its tweens one after the other.
    public class Sequence : Tween
    {
        readonly List<Tween> _tweens = new List<Tween>();
        int _index;

        internal Sequence() : base(null, 0, null) { }

        public Sequence Append(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            _tweens.Add(tween);
            return this;
        }

        internal override void Restore()
        {
            for (int i = Math.Min(_index, _tweens.Count - 1); i >= 0; i--) _tweens[i].Restore();
            _index = 0;
            base.Restore();
        }

        protected override bool Advance(float dt)
        {
            for (; _index < _tweens.Count; _index++, dt = 0)
            {
                var tween = _tweens[_index];
                if (!tween.Step(dt)) return false;
                // A tween that died (target destroyed) ends the whole sequence, without OnComplete.
                if (!tween.complete) { Kill(); return false; }
            }
            return true;
        }
    }
}
