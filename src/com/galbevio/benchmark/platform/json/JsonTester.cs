/*
 * Measures how quickly a timeline JSON file from the streaming assets folder can be read and
 * flattened into dictionaries. testJson parses the file as an array of objects and copies each
 * object's pairs into a new dictionary, lifting the pairs of the nested user object up one level
 * under a "user." prefix. test repeats that for a given number of seconds and returns runs per
 * second, and doTest averages three two-second measurements.
 */
using UnityEngine;
using System.IO;
using SimpleJson;

using System.Linq;

using System.Collections.Generic;

using System.Diagnostics;

namespace com.galbevio.benchmark.platform.json
{
	class JsonTester
	{
	
		public JsonTester ()
		{
		}
		
		private string getJsonString ()
		{
			
			// The file is read again on every testJson call, so disk reading is part of each timed
			// run.
			string filePath = Application.streamingAssetsPath + "/public_timeline_json";
			
			string v = System.IO.File.ReadAllText (filePath);
			
			return v;
		}
		
		private void testJson ()
		{
			string jsonString = getJsonString ();
			
			List<Dictionary<string, object>> events = new List<Dictionary<string, object>> ();
			// The casts assume the top level is an array of objects and that user holds an object;
			// any other shape throws, which test logs before returning 0.
			JsonArray arr = (JsonArray)SimpleJson.SimpleJson.DeserializeObject (jsonString);
			for (int i = 0; i < arr.Count; i++) {
				JsonObject eveObject = (JsonObject)arr [i];
				// Keys and values are taken as two separate lists and paired by index, which
				// relies on both being enumerated in the same order.
				List<string> keyList = eveObject.Keys.ToList<string> ();
				List<object> valueList = eveObject.Values.ToList<object> ();
				Dictionary<string, object> eve = new Dictionary<string, object> ();
				for (int k = 0; k < keyList.Count; k++) {
					string key = keyList [k];
					object value = valueList [k];
					if (key == "user") {//向下探索一层
						JsonObject us_eveObject = (JsonObject)valueList [k];
						List<string> us_keyList = us_eveObject.Keys.ToList<string> ();
						List<object> us_valueList = us_eveObject.Values.ToList<object> ();
						for (int p = 0; p < us_keyList.Count; p++) {
							string us_key = "user." + us_keyList [p];
							object us_value = us_valueList [p];
							// Add throws if the prefixed key is already present, for example when
							// the object also has a top-level key with the same "user." name.
							eve.Add (us_key, us_value);
						}
					} else {
						eve.Add (key, value);
					}
				}
				// The finished list is dropped when testJson returns; only the time spent building
				// it is measured.
				events.Add (eve);
			}
		}

		
		public double test (int time_to_run)
		{
			
			double time_limit = time_to_run * 1000;
			double t;
			int count = 0;
			Stopwatch countTimer = new Stopwatch ();	
			countTimer.Start ();
			do {
				try {
					testJson ();	
				} catch (System.Exception e) {
					DebugLog.logError (e.ToString ());
					return 0;
				}
				t = (double)countTimer.ElapsedTicks / Stopwatch.Frequency * 1000;
				count++;
				
			} while (t < time_limit);
			// Example: 150 runs in 2001 ms give 150 * 1000 / 2001 ≈ 75 runs per second.
			return count * 1000 / t;
		}
		
		
		///---------------------------------------TestCase-------------------------------------------///
		
		public double doTest ()
		{
			double v1 = test (2);
			v1 += test (2);
			v1 += test (2);
			
			// A measurement that failed returns 0 and still counts as one of the three, lowering
			// the average.
			return v1 / 3;
		}
		
		
		
	}
	
	
}
