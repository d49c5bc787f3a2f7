// Stand-in for DOTween (DG.Tweening): only the tweens this project calls. A tween waits out its
// delay, takes its start value, then moves to its end value over its duration along its ease, one
// engine frame at a time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InOutQuad
	}

	public class Tweener
	{
		private readonly float duration;
		private readonly Func<Action<float>> begin;
		private Action<float> apply;
		private float delay, time;
		private Ease ease;

		internal Tweener(float duration, Func<Action<float>> begin)
		{
			this.duration = duration;
			this.begin = begin;
			TweenRunner.Add(this);
		}

		public Tweener SetEase(Ease ease)
		{
			this.ease = ease;
			return this;
		}

		public Tweener SetDelay(float delay)
		{
			this.delay = delay;
			return this;
		}

		/// <summary>Moves the tween on by deltaTime; false once it has reached its end.</summary>
		internal bool Step(float deltaTime)
		{
			time += deltaTime;
			if (time < delay)
			{
				return true;
			}
			apply ??= begin();
			var k = duration > 0 ? Math.Min(1f, (time - delay) / duration) : 1f;
			apply(ease == Ease.InOutQuad ? (k < 0.5f ? 2 * k * k : 1 - 2 * (1 - k) * (1 - k)) : k);
			return k < 1;
		}
	}

	internal class TweenRunner : MonoBehaviour
	{
		private static TweenRunner instance;
		private readonly List<Tweener> tweens = new List<Tweener>();

		internal static void Add(Tweener tween)
		{
			if (!instance)
			{
				instance = new GameObject("DOTween").AddComponent<TweenRunner>();
			}
			instance.tweens.Add(tween);
		}

		private void Update()
		{
			tweens.RemoveAll(tween => !tween.Step(Time.deltaTime));
		}
	}

	public static class TweenExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 to, float duration) =>
			new Tweener(duration, () => { var from = target.position; return k => target.position = Lerp(from, to, k); });

		public static Tweener DORotate(this Transform target, Vector3 to, float duration) =>
			new Tweener(duration, () => { var from = target.eulerAngles; return k => target.eulerAngles = Lerp(from, to, k); });

		public static Tweener DOOrthoSize(this Camera target, float to, float duration) =>
			new Tweener(duration, () => { var from = target.orthographicSize; return k => target.orthographicSize = from + (to - from) * k; });

		private static Vector3 Lerp(Vector3 from, Vector3 to, float k) =>
			new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
	}
}
