using System;

namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// Two diagonal steps on its own side of the river, blocked by a piece on the eye (the
	/// square in between).
	/// </summary>
	public class Elephant : AbstractPiece
	{
		private static readonly int[] STEPS = { 2, 2, 2, -2, -2, 2, -2, -2 };

		public Elephant (int number, int side, int x, int y) : base (number, side, x, y)
		{
		}

		public override int getK ()
		{
			return ELEPHANT;
		}

		public override string ToString ()
		{
			return side == 0 ? "E" : "e";
		}

		public override int evaluateExistence ()
		{
			return 120;
		}

		public override int evaluateStatic (int x, int y)
		{
			return x == 4 && rank (y) == 2 ? 15 : 0;
		}

		protected override int[] getSteps ()
		{
			return STEPS;
		}

		protected override bool canReach (State state, int fromX, int fromY, int toX, int toY, Piece target)
		{
			return Math.Abs (toX - fromX) == 2 && Math.Abs (toY - fromY) == 2 && rank (toY) <= 4
				&& state.getPiece ((fromX + toX) / 2, (fromY + toY) / 2) == null;
		}
	}
}
