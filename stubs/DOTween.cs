// Stand-in for DOTween (namespace DG.Tweening): the Transform shortcuts that the scripts call. Each tween moves
// its value from where it is to the end over its duration, stepped once a frame by the engine stand-in, as
// DOTween's own updating component does; a tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class Tween
	{
		internal Transform target;
		internal Action<Vector3> set;
		internal Vector3 from, to;
		internal float duration, elapsed, power;
		internal int jumps;
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		internal static Tween Add(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
		{
			Tween t = new Tween { target = target, from = from, to = to, duration = duration, set = set };
			tweens.Add(t);
			return t;
		}

		internal static void Step(float deltaTime)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.target == null)
				{
					tweens.Remove(t);
					continue;
				}
				t.elapsed += deltaTime;
				float k = Math.Min(1, t.elapsed / t.duration);
				Vector3 v = t.from + (t.to - t.from) * k;
				v.y += t.power * (float)Math.Abs(Math.Sin(Math.PI * t.jumps * k));
				t.set(v);
				if (k >= 1)
					tweens.Remove(t);
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, target.position, endValue, duration, v => target.position = v);
		}

		public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, target.localPosition, endValue, duration, v => target.localPosition = v);
		}

		public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			Vector3 end = target.localPosition;
			end.x = endValue;
			return target.DOLocalMove(end, duration);
		}

		public static Tween DOScaleY(this Transform target, float endValue, float duration)
		{
			Vector3 end = target.localScale;
			end.y = endValue;
			return DOTween.Add(target, target.localScale, end, duration, v => target.localScale = v);
		}

		/// <summary>Moves to the end while hopping numJumps times, jumpPower high.</summary>
		public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
		{
			Tween t = target.DOMove(endValue, duration);
			t.power = jumpPower;
			t.jumps = numJumps;
			return t;
		}
	}
}
