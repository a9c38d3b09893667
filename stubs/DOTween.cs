// Stand-in for DOTween (DG.Tweening), which no registry here serves: a small working replacement for
// the calls that the scripts make. Tweens really move their values over their duration, advanced each
// frame by the engine stand-in through DOTween.Tick; SetUpdate changes nothing, as there is no time scale.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { OutQuad, InCubic, OutBack }

	public class Tween
	{
		internal float duration, elapsed;
		internal Action<float> apply;
		internal TweenCallback onComplete;
		internal Ease ease = Ease.OutQuad;
		internal bool killed;

		public Tween OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		public Tween SetEase(Ease value)
		{
			ease = value;
			return this;
		}

		public Tween SetUpdate(bool isIndependentUpdate)
		{
			return this;
		}

		public void Kill(bool complete = false)
		{
			killed = true;
		}

		// Moves on by dt; true once done.
		internal virtual bool Advance(float dt)
		{
			elapsed = Math.Min(elapsed + dt, duration);
			if (apply != null)
				apply(Evaluate(duration > 0 ? elapsed / duration : 1));
			if (elapsed < duration)
				return false;
			if (onComplete != null)
				onComplete();
			return true;
		}

		float Evaluate(float t)
		{
			switch (ease)
			{
				case Ease.InCubic: return t * t * t;
				case Ease.OutBack: return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
				default: return t * (2 - t);
			}
		}
	}

	// Joined tweens run together from the start; an appended callback runs once all before it are done.
	public class Sequence : Tween
	{
		readonly List<Tween> parts = new List<Tween>();

		public Sequence Join(Tween t)
		{
			DOTween.tweens.Remove(t);
			parts.Add(t);
			duration = Math.Max(duration, t.duration);
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			parts.Add(new Tween { duration = duration, onComplete = callback });
			return this;
		}

		internal override bool Advance(float dt)
		{
			parts.RemoveAll(p => p.Advance(dt));
			if (parts.Count > 0)
				return false;
			if (onComplete != null)
				onComplete();
			return true;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		internal static T Add<T>(T t) where T : Tween
		{
			tweens.Add(t);
			return t;
		}

		public static void KillAll()
		{
			tweens.Clear();
		}

		public static void Tick(float dt)
		{
			foreach (Tween t in tweens.ToArray())
			{
				bool done;
				try
				{
					done = t.killed || t.Advance(dt);
				}
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + " in a tween: " + e.Message);
					done = true;
				}
				if (done)
					tweens.Remove(t);
			}
		}

		internal static Tween To(Action<float> apply, float duration)
		{
			return Add(new Tween { apply = apply, duration = duration });
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			return DOTween.Add(new Tween { duration = delay, onComplete = callback });
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.localScale;
			return DOTween.To(v => target.localScale = from + (endValue - from) * v, duration);
		}

		public static Tween DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.localPosition;
			return DOTween.To(v => target.localPosition = from + (endValue - from) * v, duration);
		}

		public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.localRotation.eulerAngles;
			return DOTween.To(v => target.localRotation = Quaternion.Euler(from + (endValue - from) * v), duration);
		}

		public static Tween DOFade(this Image target, float endValue, float duration)
		{
			float from = target.color.a;
			return DOTween.To(v => target.color.a = from + (endValue - from) * v, duration);
		}
	}
}
