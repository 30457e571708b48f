using System;

namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// One orthogonal step then one diagonal step outwards, blocked by a piece on the leg (the
	/// orthogonal square next to it).
	/// </summary>
	public class Horse : AbstractPiece
	{
		private static readonly int[] STEPS = { 1, 2, 2, 1, 2, -1, 1, -2, -1, -2, -2, -1, -2, 1, -1, 2 };

		public Horse (int number, int side, int x, int y) : base (number, side, x, y)
		{
		}

		public override int getK ()
		{
			return HORSE;
		}

		public override string ToString ()
		{
			return side == 0 ? "H" : "h";
		}

		public override int evaluateExistence ()
		{
			return 270;
		}

		public override int evaluateStatic (int x, int y)
		{
			return (4 - Math.Abs (x - 4)) * 6 + Math.Min (rank (y), 7) * 4;
		}

		protected override int[] getSteps ()
		{
			return STEPS;
		}

		protected override bool canReach (State state, int fromX, int fromY, int toX, int toY, Piece target)
		{
			int dx = toX - fromX;
			int dy = toY - fromY;
			if (Math.Abs (dx) == 2 && Math.Abs (dy) == 1) {
				return state.getPiece (fromX + dx / 2, fromY) == null;
			}
			if (Math.Abs (dx) == 1 && Math.Abs (dy) == 2) {
				return state.getPiece (fromX, fromY + dy / 2) == null;
			}
			return false;
		}
	}
}
