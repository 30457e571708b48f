using System;
using System.Collections.Generic;

namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// A position: the 9x10 board (null on an empty square), the 32 pieces indexed by number
	/// (a captured piece stays in the array but is no longer on the board) and the side to move.
	/// </summary>
	public class State
	{
		public const int WIDTH = 9;
		public const int HEIGHT = 10;

		private static readonly int[] BACK_RANK = {
			AbstractPiece.CHARIOT, AbstractPiece.HORSE, AbstractPiece.ELEPHANT, AbstractPiece.ADVISOR, AbstractPiece.GENERAL,
			AbstractPiece.ADVISOR, AbstractPiece.ELEPHANT, AbstractPiece.HORSE, AbstractPiece.CHARIOT
		};

		private Piece[,] board = new Piece[WIDTH, HEIGHT];
		private Piece[] pieces = new Piece[32];
		private int side;

		/// <summary>
		/// The standard opening position, red (side 0) to move.
		/// </summary>
		public State ()
		{
			int n = 0;
			for (int s = 0; s < 2; s++) {
				int home = s == 0 ? 0 : 9;
				int dir = s == 0 ? 1 : -1;
				for (int x = 0; x < WIDTH; x++) {
					put (create (BACK_RANK [x], n++, s, x, home));
				}
				put (create (AbstractPiece.CANNON, n++, s, 1, home + 2 * dir));
				put (create (AbstractPiece.CANNON, n++, s, 7, home + 2 * dir));
				for (int x = 0; x < WIDTH; x += 2) {
					put (create (AbstractPiece.SOLDIER, n++, s, x, home + 3 * dir));
				}
			}
		}

		/// <summary>
		/// A deep copy: every piece is cloned, so moves on the copy leave the original as it is.
		/// </summary>
		public State (State other)
		{
			side = other.side;
			foreach (Piece p in other.pieces) {
				Piece copy = (Piece)p.clone ();
				pieces [copy.getNumber ()] = copy;
				if (other.board [p.getX (), p.getY ()] == p) {
					board [copy.getX (), copy.getY ()] = copy;
				}
			}
		}

		private static Piece create (int kind, int number, int side, int x, int y)
		{
			switch (kind) {
			case AbstractPiece.GENERAL:
				return new General (number, side, x, y);
			case AbstractPiece.ADVISOR:
				return new Advisor (number, side, x, y);
			case AbstractPiece.ELEPHANT:
				return new Elephant (number, side, x, y);
			case AbstractPiece.HORSE:
				return new Horse (number, side, x, y);
			case AbstractPiece.CHARIOT:
				return new Chariot (number, side, x, y);
			case AbstractPiece.CANNON:
				return new Cannon (number, side, x, y);
			default:
				return new Soldier (number, side, x, y);
			}
		}

		private void put (Piece p)
		{
			pieces [p.getNumber ()] = p;
			board [p.getX (), p.getY ()] = p;
		}

		public static bool isInside (int x, int y)
		{
			return x >= 0 && x < WIDTH && y >= 0 && y < HEIGHT;
		}

		public Piece getPiece (int x, int y)
		{
			return board [x, y];
		}

		public int getSide ()
		{
			return side;
		}

		/// <summary>
		/// Number of pieces strictly between two squares of the same row or column.
		/// </summary>
		public int countBetween (int fromX, int fromY, int toX, int toY)
		{
			int dx = Math.Sign (toX - fromX);
			int dy = Math.Sign (toY - fromY);
			int count = 0;
			for (int x = fromX + dx, y = fromY + dy; x != toX || y != toY; x += dx, y += dy) {
				if (board [x, y] != null) {
					count++;
				}
			}
			return count;
		}

		public void makeMove (Move m)
		{
			Piece p = board [m.getFromX (), m.getFromY ()];
			board [m.getFromX (), m.getFromY ()] = null;
			board [m.getToX (), m.getToY ()] = p;
			p.setPosition (m.getToX (), m.getToY ());
			side = 1 - side;
		}

		public void undoMove (Move m)
		{
			Piece p = board [m.getToX (), m.getToY ()];
			board [m.getFromX (), m.getFromY ()] = p;
			board [m.getToX (), m.getToY ()] = m.getCaptured ();
			p.setPosition (m.getFromX (), m.getFromY ());
			side = 1 - side;
		}

		private bool onBoard (Piece p)
		{
			return board [p.getX (), p.getY ()] == p;
		}

		/// <summary>
		/// All moves of one side (a move may leave its own general attacked; the search sees the
		/// general taken on the next ply), captures of the most valuable pieces first.
		/// </summary>
		public List<Move> generateAllMove (int side)
		{
			List<Move> moves = new List<Move> ();
			foreach (Piece p in pieces) {
				if (p.getSide () == side && onBoard (p)) {
					moves.AddRange (p.generateAllMove (this, p.getX (), p.getY ()));
				}
			}
			moves.Sort (compareCaptures);
			return moves;
		}

		private static int compareCaptures (Move a, Move b)
		{
			return captureValue (b) - captureValue (a);
		}

		private static int captureValue (Move m)
		{
			return m.getCaptured () == null ? 0 : m.getCaptured ().evaluateExistence ();
		}

		/// <summary>
		/// Material, position and mobility of the side to move minus those of the other side.
		/// </summary>
		public int evaluate ()
		{
			int score = 0;
			foreach (Piece p in pieces) {
				if (onBoard (p)) {
					int x = p.getX ();
					int y = p.getY ();
					int value = p.evaluateExistence () + p.evaluateStatic (x, y) + p.evaluateMobility (this, x, y);
					score += p.getSide () == side ? value : -value;
				}
			}
			return score;
		}
	}
}
