/*
 * Lists the advisor's four diagonal steps and accepts one only when the target is in the palace;
 * an advisor is worth 120, plus 10 on the centre file.
 */
using System;

namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// One diagonal step inside the palace.
	/// </summary>
	public class Advisor : AbstractPiece
	{
		private static readonly int[] STEPS = { 1, 1, 1, -1, -1, 1, -1, -1 };

		public Advisor (int number, int side, int x, int y) : base (number, side, x, y)
		{
		}

		public override int getK ()
		{
			return ADVISOR;
		}

		public override string ToString ()
		{
			return side == 0 ? "A" : "a";
		}

		public override int evaluateExistence ()
		{
			return 120;
		}

		public override int evaluateStatic (int x, int y)
		{
			return x == 4 ? 10 : 0;
		}

		protected override int[] getSteps ()
		{
			return STEPS;
		}

		protected override bool canReach (State state, int fromX, int fromY, int toX, int toY, Piece target)
		{
			// For side 0, (4, 1) to (5, 2) passes: both offsets are 1, column 5 lies within 3..5,
			// and rank 2 is at most 2.
			return Math.Abs (toX - fromX) == 1 && Math.Abs (toY - fromY) == 1 && inPalace (toX, toY);
		}
	}
}
