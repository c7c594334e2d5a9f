// Replacement for InControl's PlayerTwoAxisAction: X and Y from four actions.
using System;

namespace InControl
{
	public class PlayerTwoAxisAction
	{
		readonly PlayerAction negativeX, positiveX, negativeY, positiveY;

		internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
		{
			this.negativeX = negativeX;
			this.positiveX = positiveX;
			this.negativeY = negativeY;
			this.positiveY = positiveY;
		}

		/// <summary>
		/// No dead zone is applied, unlike InControl's two-axis action.
		/// </summary>
		public float X { get { return positiveX.Value - negativeX.Value; } }
		public float Y { get { return positiveY.Value - negativeY.Value; } }
		public ulong UpdateTick
		{
			get { return Math.Max(Math.Max(negativeX.UpdateTick, positiveX.UpdateTick), Math.Max(negativeY.UpdateTick, positiveY.UpdateTick)); }
		}
	}
}
