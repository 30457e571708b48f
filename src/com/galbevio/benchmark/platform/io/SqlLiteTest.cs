/*
 * Benchmarks a SQLite database at the given path by timing four phases on an indexed table: 10000
 * inserts, 10000 pairs of point lookups, two full scans, and 10000 deletes. run stores each
 * phase's rate in operations per millisecond in s1 to s4, and doTest combines them as their
 * geometric mean scaled by 0.8. Every phase rebuilds the same key sequence from seed 1999, so the
 * lookups and deletes use the keys that were inserted.
 */
using UnityEngine;
using System.Diagnostics;

namespace com.galbevio.benchmark.platform.io
{
	public class SqlLiteTest
	{
		private const int nRecords = 10000;

		/// <summary>
		/// Per-phase rates; a phase that is never reached keeps 0, which makes the product in
		/// doTest, and so its result, 0.
		/// </summary>
		private double s1, s2, s3, s4;

		private string databasePath;
		
		public SqlLiteTest (string dataPath)
		{
			
			databasePath = dataPath;
			
		}
		
		public double doTest ()
		{
			run ();
			
			// Example: rates 4, 2, 1 and 8 multiply to 64, whose fourth root is about 2.83, times
			// 0.8 gives about 2.26.
			return System.Math.Pow (s1 * s2 * s3 * s4, 0.25) * 0.8;
		}
		
		private void run ()
		{
			// Reset so a run that fails part way leaves the unfinished phases at 0 rather than at
			// values from an earlier run.
			s1 = s2 = s3 = s4 = 0;
			try {
				SqliteDatabase db = new SqliteDatabase (databasePath);
				if (!db.Open ()) {
					DebugLog.logError ("cat not open");
					return;
				}
				
				// Dropping first lets repeated runs start from an empty table.
				db.execSQL ("DROP TABLE IF EXISTS TestIndex");
				
				db.execSQL ("create table TestIndex (i integer(8), s text)");
				db.execSQL ("create index StrIndex on TestIndex (s)");
				db.execSQL ("create index IntIndex on TestIndex (i)");
				
				// One transaction around all inserts makes them commit once at END TRANSACTION
				// instead of once per statement.
				db.execSQL ("BEGIN TRANSACTION");
				SQLiteStatement stmt = db.compileStatement ("insert into TestIndex (i,s) values (?,?)");
				
				
				//Create a Stopwatch, which will be used to test the time.
				
				System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch ();
				
				//开始计时
				
				stopWatch.Start ();
				long i = 1999;
				for (int j = 0; j < nRecords; j++ ) {
					// Keeps i in 0..1000000006; 3141592621 times a value below 1000000007 stays
					// under long.MaxValue, so the step cannot overflow.
					i = ((long)3141592621 * i + 2718281829) % 1000000007;
					stmt.bindLong (1, i);
					stmt.bindString (2, System.Convert.ToString (i));
					stmt.execute ();
				}
				stmt.close ();
				db.execSQL ("END TRANSACTION");
				double t = (double)stopWatch.ElapsedTicks / Stopwatch.Frequency * 1000;
				
				s1 = nRecords / t;
				stopWatch.Restart ();
				i = 1999;
				
				for (int j = 0; j < nRecords; j++) {
					i = ((long)3141592621 * i + 2718281829) % 1000000007;
					string si = System.Convert.ToString (i);
					// Each key is looked up once through each index, which is why s2 counts
					// nRecords * 2 operations.
					DataTable c = (db.query ("SELECT i, s FROM TestIndex where i=" + si));
					DataTable c2 = (db.query ("SELECT i, s FROM TestIndex where s=" + si));
					if (c.Count () > 0) {
					}
					if(c2.Count() > 0)
					{
					}
				}
				t = (double)stopWatch.ElapsedTicks / Stopwatch.Frequency * 1000;
				
				s2 = nRecords * 2 / t;

				stopWatch.Restart ();
				
				// Both scans read every row, first the i column and then the s column; the values
				// are discarded and only the time is used.
				long ji = long.MaxValue;
				int js = 0;
				DataTable c3 = (db.query ("SELECT i, s FROM TestIndex"));
				for (int ci = 0; ci < c3.Count(); ci++) {
					DataRow reader = (c3.Rows[ci]);
					ji = System.Convert.ToInt64 (reader["i"].ToString ());
					js++;
				}
				
				js = 0;
				string js2;
				DataTable c4 = (db.query ("SELECT i, s FROM TestIndex"));
				for (int ci = 0; ci < c4.Count(); ci++) {
					DataRow reader = (c4.Rows[ci]);
					js2 = reader["s"].ToString ();
					js++;
				}

				t = (double)stopWatch.ElapsedTicks / Stopwatch.Frequency * 1000;
				
				s3 = nRecords * 2 / t;
				
				stopWatch.Restart ();
				i = 1999;
				db.execSQL ("BEGIN TRANSACTION");
				// Deletes replay the insert key sequence, so each statement targets a key inserted
				// earlier.
				stmt = (db.compileStatement ("delete from TestIndex where i=?"));
				for (int j = 0; j < nRecords; j++) {
					i = ((long)3141592621 * i + 2718281829) % 1000000007;
					stmt.bindLong (1, i);
					stmt.execute ();
				}
				stmt.close ();
				db.execSQL ("END TRANSACTION");

				t = (double)stopWatch.ElapsedTicks / Stopwatch.Frequency * 1000;
				
				//s4->delete number 
				s4 = nRecords / t;
				db.close ();
			} catch (System.Exception) {
			}
			
		}
		
	}
	
	
}
