// Stands in for DOTween (DG.Tweening): tweens the host steps each frame on scaled time, in the order they were made.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback ();
	public delegate T DOGetter<out T> ();
	public delegate void DOSetter<in T> (T pNewValue);

	public enum Ease { Linear, OutQuad, OutExpo }
	public enum LoopType { Restart, Yoyo }

	public class Tween
	{
		internal UnityEngine.Object target;
		internal float duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal int loops = 1;
		internal LoopType loopType;
		internal TweenCallback onComplete, onUpdate;
		internal bool started, paused, killed;
		internal Action begin;
		internal Action<float> apply;

		// Takes the start value at the first step; toEnd lands on the end value at once.
		internal void Step (float dt, bool toEnd)
		{
			if (!started) {
				started = true;
				begin ();
			}
			elapsed += dt;
			bool done = toEnd || duration <= 0 || (loops > 0 && elapsed >= duration * loops);
			int loop = done ? Math.Max (loops, 1) - 1 : (int)(elapsed / duration);
			float f = done ? 1 : elapsed / duration - loop;
			apply (Eval (loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f));
			if (onUpdate != null) onUpdate ();
			if (done) {
				killed = true;
				if (onComplete != null) onComplete ();
			}
		}

		float Eval (float t)
		{
			switch (ease) {
			case Ease.Linear: return t;
			case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow (2, -10 * t);
			default: return t * (2 - t);
			}
		}
	}

	public class Tweener : Tween
	{
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween> ();

		internal static Tweener Make<T> (UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			T start = default (T);
			Tweener t = new Tweener ();
			t.target = target;
			t.duration = duration;
			t.begin = () => start = getter ();
			t.apply = f => setter (lerp (start, endValue, f));
			tweens.Add (t);
			return t;
		}

		public static Tweener To (DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make (null, getter, setter, endValue, duration, ShortcutExtensions.Lerp);
		}

		public static Tweener To (DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Make (null, getter, setter, endValue, duration, (a, b, f) => (int)Math.Round (a + (b - a) * f));
		}

		// Host-facing: Host.Frame calls it once a frame. Tweens made during the step start at the next one.
		public static void HostStep (float scaledDelta)
		{
			int n = tweens.Count;
			for (int i = 0; i < n; i++) {
				Tween t = tweens [i];
				if (t.killed || t.paused) continue;
				if ((object)t.target != null && !t.target) t.killed = true;
				else t.Step (scaledDelta, false);
			}
			tweens.RemoveAll (t => t.killed);
		}

		public static void HostClear ()
		{
			tweens.Clear ();
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T> (this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetLoops<T> (this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T OnComplete<T> (this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T OnUpdate<T> (this T t, TweenCallback action) where T : Tween
		{
			t.onUpdate = action;
			return t;
		}
	}

	// A null or finished tween is let be, as the callers kill fields that may never have been set.
	public static class TweenExtensions
	{
		public static void Kill (this Tween t, bool complete = false)
		{
			if (t == null || t.killed) return;
			if (complete) t.Step (0, true);
			t.killed = true;
		}

		public static T Pause<T> (this T t) where T : Tween
		{
			if (t != null) t.paused = true;
			return t;
		}

		public static T Play<T> (this T t) where T : Tween
		{
			if (t != null) t.paused = false;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		internal static float Lerp (float a, float b, float f) { return a + (b - a) * f; }
		static Vector3 Lerp (Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

		public static Tweener DOFade (this CanvasGroup target, float endValue, float duration)
		{
			return DOTween.Make (target, () => target.alpha, x => target.alpha = x, endValue, duration, Lerp);
		}

		// Tweens the alpha of the colour the target keeps.
		static Tweener FadeAlpha (UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
		{
			return DOTween.Make (target, () => get ().a, x => {
				Color c = get ();
				c.a = x;
				set (c);
			}, endValue, duration, Lerp);
		}

		public static Tweener DOFade (this Graphic target, float endValue, float duration)
		{
			return FadeAlpha (target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tweener DOFade (this SpriteRenderer target, float endValue, float duration)
		{
			return FadeAlpha (target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tweener DOFade (this AudioSource target, float endValue, float duration)
		{
			return DOTween.Make (target, () => target.volume, x => target.volume = x, endValue, duration, Lerp);
		}

		/// <summary>
		/// In this stub, snapping is ignored by DOValue, DOMove and DOJump; in DOTween, true rounds
		/// the tweened values to whole numbers.
		/// </summary>
		public static Tweener DOValue (this Slider target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make (target, () => target.value, x => target.value = x, endValue, duration, Lerp);
		}

		public static Tweener DOMove (this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Make (target, () => target.position, x => target.position = x, endValue, duration, Lerp);
		}

		// Moves to endValue while rising jumpPower above the straight path and back, numJumps times.
		public static Tweener DOJump (this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			// DOTween's DOJump returns a Sequence; this stub returns one Tweener with its ease
			// applied to the whole path. Each of the numJumps parts rises by jumpPower * 4 * p *
			// (1 - p), a peak of jumpPower at mid-jump.
			return DOTween.Make (target, () => target.position, x => target.position = x, endValue, duration, (a, b, f) => {
				float p = f * numJumps % 1;
				return Lerp (a, b, f) + Vector3.up * (jumpPower * 4 * p * (1 - p));
			});
		}
	}
}
