using System.Collections.Generic;

namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// Common part of the seven piece kinds. Side 0 (red) starts on rows 0..4 and moves up,
	/// side 1 (black) starts on rows 5..9 and moves down. A kind lists its candidate steps
	/// (dx, dy pairs) and tells in canReach whether its rule allows one of them.
	/// </summary>
	public abstract class AbstractPiece : Piece
	{
		public const int GENERAL = 0;
		public const int ADVISOR = 1;
		public const int ELEPHANT = 2;
		public const int HORSE = 3;
		public const int CHARIOT = 4;
		public const int CANNON = 5;
		public const int SOLDIER = 6;

		private const int MOBILITY_WEIGHT = 2;

		// Every step along a row or a column, for the chariot, the cannon and the general.
		protected static readonly int[] LINE = buildLine ();

		protected int number;
		protected int side;
		protected int x;
		protected int y;

		protected AbstractPiece (int number, int side, int x, int y)
		{
			this.number = number;
			this.side = side;
			this.x = x;
			this.y = y;
		}

		private static int[] buildLine ()
		{
			List<int> steps = new List<int> ();
			for (int d = -9; d <= 9; d++) {
				if (d != 0) {
					steps.Add (d);
					steps.Add (0);
					steps.Add (0);
					steps.Add (d);
				}
			}
			return steps.ToArray ();
		}

		public int getNumber ()
		{
			return number;
		}

		public int getSide ()
		{
			return side;
		}

		public int getX ()
		{
			return x;
		}

		public int getY ()
		{
			return y;
		}

		public void setPosition (int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public object clone ()
		{
			return MemberwiseClone ();
		}

		public abstract int getK ();

		public abstract int evaluateStatic (int x, int y);

		public abstract int evaluateExistence ();

		protected abstract int[] getSteps ();

		protected abstract bool canReach (State state, int fromX, int fromY, int toX, int toY, Piece target);

		/// <summary>
		/// Row counted from the piece's own back rank: 0 at home, 5 and more across the river.
		/// </summary>
		protected int rank (int row)
		{
			return side == 0 ? row : 9 - row;
		}

		protected bool inPalace (int col, int row)
		{
			return col >= 3 && col <= 5 && rank (row) <= 2;
		}

		public int evaluateMobility (State state, int fromX, int fromY)
		{
			return generateAllMove (state, fromX, fromY).Count * MOBILITY_WEIGHT;
		}

		public IList<Move> generateAllMove (State state, int fromX, int fromY)
		{
			List<Move> moves = new List<Move> ();
			int[] steps = getSteps ();
			for (int i = 0; i < steps.Length; i += 2) {
				int toX = fromX + steps [i];
				int toY = fromY + steps [i + 1];
				if (isLegalMove (state, fromX, fromY, toX, toY)) {
					moves.Add (new Move (fromX, fromY, toX, toY, state.getPiece (toX, toY)));
				}
			}
			return moves;
		}

		public bool isLegalMove (State state, int fromX, int fromY, int toX, int toY)
		{
			if (!State.isInside (toX, toY) || (fromX == toX && fromY == toY)) {
				return false;
			}
			Piece target = state.getPiece (toX, toY);
			if (target != null && target.getSide () == side) {
				return false;
			}
			return canReach (state, fromX, fromY, toX, toY, target);
		}
	}
}
