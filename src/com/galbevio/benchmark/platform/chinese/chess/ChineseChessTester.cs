using System.Collections.Generic;
using System.Diagnostics;

namespace com.galbevio.benchmark.platform.chinese.chess
{
	public class ChineseChessTester
	{

		private static int searchDepth = 2;

		private static int maxPlies = 100;

		private static int win = 1000000;

		private Move bestMove;

		public ChineseChessTester ()
		{
		}

		/// <summary>
		/// Negamax with alpha-beta pruning, scores from the side to move. Taking the general wins
		/// at once (sooner is better); a side without a move loses. The best move at the root is
		/// kept in bestMove.
		/// </summary>
		private int search(State state, int depth, int alpha, int beta)
		{
			if (depth == 0) {
				return state.evaluate();
			}
			List<Move> moves = state.generateAllMove(state.getSide());
			if (moves.Count == 0) {
				return -win;
			}
			foreach (Move m in moves) {
				int value;
				if (m.getCaptured() != null && m.getCaptured().getK() == AbstractPiece.GENERAL) {
					value = win + depth;
				} else {
					state.makeMove(m);
					value = -search(state, depth - 1, -beta, -alpha);
					state.undoMove(m);
				}
				if (value > alpha) {
					alpha = value;
					if (depth == searchDepth) {
						bestMove = m;
					}
					if (alpha >= beta) {
						break;
					}
				}
			}
			return alpha;
		}

		/// <summary>
		/// Plays one game from the given opening position, both sides searching searchDepth plies,
		/// until a general is taken, a side has no move or maxPlies plies are played. Returns the
		/// number of searches made.
		/// </summary>
		private int playGame(State opening)
		{
			State state = new State(opening);
			int ply = 0;
			while (ply < maxPlies) {
				bestMove = null;
				search(state, searchDepth, -2 * win, 2 * win);
				ply++;
				if (bestMove == null) {
					break;
				}
				state.makeMove(bestMove);
				if (bestMove.getCaptured() != null && bestMove.getCaptured().getK() == AbstractPiece.GENERAL) {
					break;
				}
			}
			return ply;
		}

		/// <summary>
		/// Plays whole games from the standard opening until 5000 ms have passed and returns searches
		/// per second. For example, 1200 searches in 6000 ms gives 200. Any exception yields 0.
		/// </summary>
		public virtual double doTest()
		{
			try {

				double time_limit = 5000;
				double t;
				int count = 0;

				Stopwatch countTimer = new Stopwatch();

				countTimer.Start();
				State opening = new State();
				do {
					count += playGame(opening);
					t = (double)countTimer.ElapsedTicks / Stopwatch.Frequency * 1000;

				} while (t < time_limit);
				return count * (1000) / t;
			} catch (System.Exception) {
			}
			return 0;
		}

	}
}
