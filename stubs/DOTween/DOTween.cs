// A small working replacement for DOTween (DG.Tweening), which no package registry here serves: tweens that
// move, turn and scale their transform with game time, with the members the games call. Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear
	}

	public enum LoopType
	{
		Yoyo
	}

	public delegate void TweenCallback();

	public class Tween
	{
		internal Transform target;
		internal Action<float> apply;
		internal float duration, elapsed;
		internal bool yoyo;
		internal TweenCallback onComplete;

		// Every tween eases linearly.
		public Tween SetEase(Ease ease) => this;

		/// <summary>
		/// Unlike DOTween, loops and loopType are ignored: a looped tween here goes back and forth
		/// for ever, where DOTween stops after the given number of loops unless it is -1.
		/// </summary>
		public Tween SetLoops(int loops, LoopType loopType)
		{
			yoyo = true;
			return this;
		}

		public Tween OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		// Returns false when the tween has ended.
		internal bool Step()
		{
			elapsed += Time.deltaTime;
			float t = duration <= 0 ? 1 : elapsed / duration;
			if (yoyo)
			{
				apply(1 - Math.Abs(t % 2 - 1));
				return true;
			}
			apply(Math.Min(t, 1));
			return t < 1;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		private static Runner runner;

		// DOTween's own behaviour, which steps the tweens every frame.
		private class Runner : MonoBehaviour
		{
			private void Update()
			{
				foreach (Tween tween in tweens.ToArray())
				{
					if (!tweens.Contains(tween)) continue;
					if (tween.target == null)
					{
						tweens.Remove(tween);
					}
					else if (!tween.Step())
					{
						tweens.Remove(tween);
						tween.onComplete?.Invoke();
					}
				}
			}
		}

		public static void KillAll() => tweens.Clear();

		internal static Tween To(Transform target, float duration, Action<float> apply)
		{
			if (runner == null)
			{
				tweens.Clear();
				runner = new GameObject("[DOTween]").AddComponent<Runner>();
			}
			var tween = new Tween { target = target, duration = duration, apply = apply };
			tweens.Add(tween);
			return tween;
		}
	}

	public static class ShortcutExtensions
	{
		private static Vector3 Lerp(Vector3 from, Vector3 to, float t) => from + (to - from) * t;

		public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.position;
			return DOTween.To(target, duration, t => target.position = Lerp(start, endValue, t));
		}

		public static Tween DOMoveX(this Transform target, float endValue, float duration)
		{
			Vector3 start = target.position;
			return DOTween.To(target, duration, t => target.position = new Vector3(start.x + (endValue - start.x) * t, target.position.y, target.position.z));
		}

		public static Tween DOMoveY(this Transform target, float endValue, float duration)
		{
			Vector3 start = target.position;
			return DOTween.To(target, duration, t => target.position = new Vector3(target.position.x, start.y + (endValue - start.y) * t, target.position.z));
		}

		public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.rotation.eulerAngles;
			return DOTween.To(target, duration, t => target.rotation = Quaternion.Euler(Lerp(start, endValue, t)));
		}

		public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.localScale;
			return DOTween.To(target, duration, t => target.localScale = Lerp(start, endValue, t));
		}

		public static Tween DOScale(this Transform target, float endValue, float duration) =>
			target.DOScale(new Vector3(endValue, endValue, endValue), duration);

		// Stops the transform's tweens where they are.
		public static void DOKill(this Transform target) => DOTween.tweens.RemoveAll(t => t.target == target);
	}
}
