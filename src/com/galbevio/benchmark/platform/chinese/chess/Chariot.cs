/*
 * Tries every LINE step and keeps those on one row or column with an empty path between; a chariot
 * is worth 600.
 */
namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// Slides any distance along a row or a column over empty squares.
	/// </summary>
	public class Chariot : AbstractPiece
	{
		public Chariot (int number, int side, int x, int y) : base (number, side, x, y)
		{
		}

		public override int getK ()
		{
			return CHARIOT;
		}

		public override string ToString ()
		{
			return side == 0 ? "R" : "r";
		}

		public override int evaluateExistence ()
		{
			return 600;
		}

		public override int evaluateStatic (int x, int y)
		{
			// Three per rank from home, plus 10 off the edge files: side 0 at (4, 5) scores 15 +
			// 10 = 25.
			return rank (y) * 3 + (x == 0 || x == 8 ? 0 : 10);
		}

		protected override int[] getSteps ()
		{
			return LINE;
		}

		protected override bool canReach (State state, int fromX, int fromY, int toX, int toY, Piece target)
		{
			return (fromX == toX || fromY == toY) && state.countBetween (fromX, fromY, toX, toY) == 0;
		}
	}
}
