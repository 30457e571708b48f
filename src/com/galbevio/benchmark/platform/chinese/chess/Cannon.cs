/*
 * Defines the cannon: its candidate steps come from the shared LINE table, and canReach accepts a
 * step along one row or column only with no piece between for a plain move, or exactly one for a
 * capture.
 */
using System;

namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// Moves like the chariot, but captures only by jumping over exactly one piece (the screen).
	/// </summary>
	public class Cannon : AbstractPiece
	{
		public Cannon (int number, int side, int x, int y) : base (number, side, x, y)
		{
		}

		public override int getK ()
		{
			return CANNON;
		}

		public override string ToString ()
		{
			return side == 0 ? "C" : "c";
		}

		public override int evaluateExistence ()
		{
			return 285;
		}

		public override int evaluateStatic (int x, int y)
		{
			// The central file scores 20; other files score 3 per column toward the centre, so x=1
			// gives 9 and x=0 gives 0.
			return x == 4 ? 20 : (4 - Math.Abs (x - 4)) * 3;
		}

		protected override int[] getSteps ()
		{
			return LINE;
		}

		protected override bool canReach (State state, int fromX, int fromY, int toX, int toY, Piece target)
		{
			return (fromX == toX || fromY == toY)
				&& state.countBetween (fromX, fromY, toX, toY) == (target == null ? 0 : 1);
		}
	}
}
