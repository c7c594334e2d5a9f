// Replacement for DOTween's DG.Tweening.DOVirtual: eased values, with the usual ease equations.
using System;

namespace DG.Tweening
{
	public static class DOVirtual
	{
		/// <summary>The eased value between from and to at t, clamped to 0..1.</summary>
		public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType)
		{
			return from + (to - from) * evaluate(easeType, Math.Clamp(lifetimePercentage, 0, 1));
		}

		static float evaluate(Ease ease, float t)
		{
			const float c1 = 1.70158f, c2 = c1 * 1.525f;
			switch (ease)
			{
				case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) / 2;
				case Ease.InOutBack:
					return t < 0.5f
						? (2 * t) * (2 * t) * ((c2 + 1) * 2 * t - c2) / 2
						: ((2 * t - 2) * (2 * t - 2) * ((c2 + 1) * (t * 2 - 2) + c2) + 2) / 2;
				default: return t;
			}
		}
	}
}
