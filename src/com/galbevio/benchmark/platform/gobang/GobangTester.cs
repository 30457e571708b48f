/*
 * Measures how many complete games on a 50 by 50 board of strings fit into a five-second window
 * and returns games per second, or 0 if any exception escapes. Each game starts with an X at the
 * centre, then places O and X in turn at the cells returned by AI.operate until AI.judge returns
 * true for either mark.
 */
using UnityEngine;
using System.Diagnostics;

namespace com.galbevio.benchmark.platform.gobang
{
	public class GobangTester
	{

		/// <summary>
		/// Shared board indexed [row, column]; a new array, with all cells null, replaces it at the
		/// start of every game.
		/// </summary>
		private string[,] cb;

		public GobangTester ()
		{
		}


	
		private static int maxSize = 50;
	
		/// <summary>
		/// Uses the first two entries of sugg as row and column; an out-of-range index throws, and
		/// doTest then returns 0.
		/// </summary>
		private void  putCByO(int[] sugg)
		{
			int a = sugg [0];
			int b = sugg [1];
			cb[a,b] = "O";
		}

		private void  putCByX(int[] sugg)
		{
			int a = sugg [0];
			int b = sugg [1];
			cb[a,b] = "X";
		}

		public virtual double doTest()
		{
			try {
				
				double time_limit = 5000;
				double t;
				int count = 0;

				Stopwatch countTimer = new Stopwatch();
			
				countTimer.Start();
				do {
					cb = new string [maxSize, maxSize];
					int[] sugg = new int[]{ maxSize / 2, maxSize / 2 };
					putCByX(sugg);
					do {
						putCByO(AI.operate(cb, "O"));
						putCByX(AI.operate(cb, "X"));
					} while (!AI.judge(cb, "X") && !AI.judge(cb, "O"));
					// Elapsed milliseconds since the first game started, checked against the limit
					// once per finished game.
					t = (double)countTimer.ElapsedTicks / Stopwatch.Frequency * 1000;
					count++;
				
				} while (t < time_limit);
				// Example: 40 games in 5000.5 ms give 40 * 1000 / 5000.5 ≈ 8.0 games per second.
				return count * (1000) / t;
			} catch (System.Exception) {
			}
			return 0;
		}
		
	}
}
