using System;

namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// One orthogonal step inside the palace. Facing the other general on an open file, it may
	/// capture it, so a move that leaves the generals facing loses the general.
	/// </summary>
	public class General : AbstractPiece
	{
		public General (int number, int side, int x, int y) : base (number, side, x, y)
		{
		}

		public override int getK ()
		{
			return GENERAL;
		}

		public override string ToString ()
		{
			return side == 0 ? "K" : "k";
		}

		public override int evaluateExistence ()
		{
			return 10000;
		}

		public override int evaluateStatic (int x, int y)
		{
			return (x == 4 ? 10 : 0) - rank (y) * 10;
		}

		protected override int[] getSteps ()
		{
			return LINE;
		}

		protected override bool canReach (State state, int fromX, int fromY, int toX, int toY, Piece target)
		{
			if (fromX == toX && target != null && target.getK () == GENERAL) {
				return state.countBetween (fromX, fromY, toX, toY) == 0;
			}
			return Math.Abs (toX - fromX) + Math.Abs (toY - fromY) == 1 && inPalace (toX, toY);
		}
	}
}
