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
		/// until a general is taken, a side has no move or maxPlies plies are played.
		/// </summary>
		private void playGame(State opening)
		{
			State state = new State(opening);
			for (int ply = 0; ply < maxPlies; ply++) {
				bestMove = null;
				search(state, searchDepth, -2 * win, 2 * win);
				if (bestMove == null) {
					return;
				}
				state.makeMove(bestMove);
				if (bestMove.getCaptured() != null && bestMove.getCaptured().getK() == AbstractPiece.GENERAL) {
					return;
				}
			}
		}

		/// <summary>
		/// Plays whole games from the standard opening until 5000 ms have passed and returns games
		/// per second. For example, 12 games in 6000 ms gives 2. Any exception yields 0.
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
					playGame(opening);
					t = (double)countTimer.ElapsedTicks / Stopwatch.Frequency * 1000;
					count++;

				} while (t < time_limit);
				return count * (1000) / t;
			} catch (System.Exception) {
			}
			return 0;
		}

	}
}
