/*
 * Tests four unit steps, one of which, the backward step, canReach always rejects; the position
 * score grows only across the river.
 */
using System;

namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// One step forward; once across the river also one step sideways. It never moves back.
	/// </summary>
	public class Soldier : AbstractPiece
	{
		private static readonly int[] STEPS = { 0, 1, 0, -1, 1, 0, -1, 0 };

		public Soldier (int number, int side, int x, int y) : base (number, side, x, y)
		{
		}

		public override int getK ()
		{
			return SOLDIER;
		}

		public override string ToString ()
		{
			return side == 0 ? "P" : "p";
		}

		public override int evaluateExistence ()
		{
			return 30;
		}

		public override int evaluateStatic (int x, int y)
		{
			int r = rank (y);
			if (r < 5) {
				return 0;
			}
			// From rank 5 on, the score is 20, plus 5 per rank up to rank 8 or a flat 20 at the
			// far rank, plus 5 per column toward the centre; side 0 at (4, 6) scores 20 + 30 + 20
			// = 70.
			return 20 + (r < 9 ? r * 5 : 20) + (4 - Math.Abs (x - 4)) * 5;
		}

		protected override int[] getSteps ()
		{
			return STEPS;
		}

		protected override bool canReach (State state, int fromX, int fromY, int toX, int toY, Piece target)
		{
			if (fromX == toX) {
				return rank (toY) - rank (fromY) == 1;
			}
			return fromY == toY && Math.Abs (toX - fromX) == 1 && rank (fromY) >= 5;
		}
	}
}
