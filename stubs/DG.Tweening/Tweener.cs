// Replacement for DOTween's DG.Tweening.Tweener: a tween that advances with the engine's frames,
// from the value its target had when it was made to the end value.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class Tweener
	{
		static readonly List<Tweener> active = new List<Tweener>();

		static Tweener()
		{
			Host.afterUpdate += update;
			Host.onReset += active.Clear;
		}

		readonly UnityEngine.Object target;
		readonly float duration;
		readonly Action<float> apply;
		float elapsed;
		Ease ease = Ease.OutQuad;

		Tweener(UnityEngine.Object target, float duration, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.apply = apply;
		}

		/// <summary>Starts a tween; apply takes the eased progress from 0 to 1.</summary>
		internal static Tweener start(UnityEngine.Object target, float duration, Action<float> apply)
		{
			var t = new Tweener(target, duration, apply);
			active.Add(t);
			return t;
		}

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }

		static void update()
		{
			foreach (Tweener t in active.ToArray())
			{
				if (!t.target) { active.Remove(t); continue; }
				t.elapsed += Time.deltaTime;
				float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
				t.apply(DOVirtual.EasedValue(0, 1, p, t.ease));
				if (p >= 1) active.Remove(t);
			}
		}

		/// <summary>Stops the target's tweens, first jumping them to their end when complete.</summary>
		internal static int kill(UnityEngine.Object target, bool complete)
		{
			List<Tweener> found = active.FindAll(t => t.target == target);
			foreach (Tweener t in found)
			{
				if (complete) t.apply(1);
				active.Remove(t);
			}
			return found.Count;
		}
	}
}
