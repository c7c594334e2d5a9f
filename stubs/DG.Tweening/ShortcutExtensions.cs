// Replacement for DOTween's shortcut extensions: fades, size tweens and kills by target.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			float from = target.color.a;
			return Tweener.start(target, duration, p =>
			{
				Color c = target.color;
				c.a = from + (endValue - from) * p;
				target.color = c;
			});
		}

		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			float from = target.volume;
			return Tweener.start(target, duration, p => target.volume = from + (endValue - from) * p);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
		{
			Vector2 from = target.sizeDelta;
			return Tweener.start(target, duration, p => target.sizeDelta = from + (endValue - from) * p);
		}

		public static int DOKill(this Component target, bool complete = false) { return Tweener.kill(target, complete); }
	}
}
