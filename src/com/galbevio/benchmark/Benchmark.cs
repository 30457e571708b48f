/*
 * Exposes the native benchmark library through a lazily created singleton. Every string goes to
 * native code as a temporary unmanaged copy freed right after the call, and every string coming
 * back is copied into managed memory before galbevio_freeData releases it. Scores live on the
 * native side: loadScore reads them and remembers the file, saveScore and getScore work on single
 * test IDs, and finishTests finalises them and writes them back to that file. doBenchmark runs
 * either a managed tester or the native test for an ID and turns the outcome into an integer
 * score.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using UnityEngine;
using com.galbevio.benchmark.platform.securemessage;
using com.galbevio.benchmark.platform.chinese.chess;
using com.galbevio.benchmark.platform.gobang;
using com.galbevio.benchmark.platform.json;
using com.galbevio.benchmark.platform.xml;
using com.galbevio.benchmark.platform.io;

namespace com.galbevio.benchmark
{
	public class Benchmark
	{
		private const string dll_name = "abenchmark";

		/// <summary>
		/// volatile lets the double-checked lock in Instance publish a fully constructed object to
		/// other threads.
		/// </summary>
		private static volatile Benchmark _instance;

		/// <summary>
		/// Set by loadScore and reused by writeScore.
		/// </summary>
		private string score_file = string.Empty;

		private bool _isLowShadow;

		[DllImport("abenchmark")]
		private static extern int galbevio_benchmark(int type, IntPtr path);

		[DllImport("abenchmark")]
		private static extern int galbevio_loadScores(IntPtr path);

		[DllImport("abenchmark")]
		private static extern void galbevio_writeScores(IntPtr path);

		[DllImport("abenchmark")]
		private static extern void galbevio_finishScores();

		[DllImport("abenchmark")]
		private static extern void galbevio_resetScores();

		[DllImport("abenchmark")]
		private static extern void galbevio_saveScore(int uid, int score);

		[DllImport("abenchmark")]
		private static extern int galbevio_getScore(int uid);

		[DllImport("abenchmark")]
		private static extern IntPtr galbevio_getData(IntPtr path);

		[DllImport("abenchmark")]
		private static extern void galbevio_freeData(IntPtr path);

		[DllImport("abenchmark")]
		private static extern int galbevio_saveData(IntPtr path, IntPtr data);

		[DllImport("abenchmark")]
		private static extern IntPtr galbevio_loadData(IntPtr path);

		[DllImport("abenchmark")]
		private static extern IntPtr galbevio_getString(IntPtr val1, int val2, int val3);

		[DllImport("abenchmark")]
		private static extern int galbevio_autoRun();

		[DllImport("abenchmark")]
		private static extern int galbevio_isLowMemory();

		[DllImport("abenchmark")]
		private static extern void galbevio_finishCallBack(IntPtr path, IntPtr data1, IntPtr data2);

		[DllImport("abenchmark")]
		private static extern void galbevio_startCallBack(IntPtr data);

		private static object _lock = new object();

		public static Benchmark Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (_lock)
					{
						if (_instance == null)
						{
							_instance = new Benchmark();
						}
					}
				}
				return _instance;
			}
		}

		/// <summary>
		/// Any non-zero native value counts as true; AutoRun returns the raw value.
		/// </summary>
		public bool isAutoRun()
		{
			if (galbevio_autoRun() == 0)
			{
				return false;
			}
			return true;
		}

		public int AutoRun()
		{
			return galbevio_autoRun();
		}

		public bool isLowShadow()
		{
			return _isLowShadow;
		}

		/// <summary>
		/// Only on devices the native side reports as low on memory does this decide, from the GPU
		/// name, whether to enable low shadows: vendors other than the two checked always get it,
		/// and names that fail to parse as numbers leave it off.
		/// </summary>
		public void checkShadow()
		{
			_isLowShadow = false;
			if (galbevio_isLowMemory() != 0)
			{
				string graphicsDeviceVendor = SystemInfo.graphicsDeviceVendor;
				string graphicsDeviceName = SystemInfo.graphicsDeviceName;
				if (graphicsDeviceVendor.ToLower().Contains("qualcomm"))
				{
					// E.g. "Adreno (TM) 530" becomes "530", which is 500 or above and sets the
					// flag; 420 stays off as one of the excluded 400-series models.
					string model = graphicsDeviceName.ToLower().Replace("adreno (tm) ", string.Empty);
					try
					{
						int modelNumber = int.Parse(model);
						if (modelNumber >= 500)
						{
							_isLowShadow = true;
						}
						else if (modelNumber >= 400 && modelNumber < 500 && modelNumber != 405 && modelNumber != 418 && modelNumber != 420 && modelNumber != 430)
						{
							_isLowShadow = true;
						}
					}
					catch (FormatException)
					{
					}
				}
				else if (graphicsDeviceVendor.ToLower().Contains("arm"))
				{
					// E.g. "Mali-T880" becomes "880" and sets the flag; "Mali-T760" becomes 760,
					// an excluded 700-series model.
					string model = graphicsDeviceName.ToLower().Replace("mali-t", string.Empty).Replace("mali-", string.Empty)
						.Replace(" MP", string.Empty);
					try
					{
						int modelNumber = int.Parse(model);
						if (modelNumber >= 800)
						{
							_isLowShadow = true;
						}
						else if (modelNumber >= 700 && modelNumber < 800 && modelNumber != 760 && modelNumber != 720)
						{
							_isLowShadow = true;
						}
					}
					catch (FormatException)
					{
					}
				}
				else
				{
					_isLowShadow = true;
				}
			}
		}

		/// <summary>
		/// Reads the two companion files at path plus "1" and plus "2" and hands them, together
		/// with the path, to the native callback.
		/// </summary>
		public void onFinishCallBack(string path)
		{
			string info1 = loadData(path + "1");
			string info2 = loadData(path + "2");
			IntPtr pathPtr = Marshal.StringToHGlobalAuto(path);
			IntPtr info1Ptr = Marshal.StringToHGlobalAuto(info1);
			IntPtr info2Ptr = Marshal.StringToHGlobalAuto(info2);
			galbevio_finishCallBack(pathPtr, info1Ptr, info2Ptr);
			Marshal.FreeHGlobal(pathPtr);
			Marshal.FreeHGlobal(info1Ptr);
			Marshal.FreeHGlobal(info2Ptr);
		}

		public void onStartCallBack(string data)
		{
			IntPtr dataPtr = Marshal.StringToHGlobalAuto(data);
			galbevio_startCallBack(dataPtr);
			Marshal.FreeHGlobal(dataPtr);
		}

		public int loadScore(string path)
		{
			score_file = path;
			IntPtr pathPtr = Marshal.StringToHGlobalAuto(score_file);
			int result = galbevio_loadScores(pathPtr);
			Marshal.FreeHGlobal(pathPtr);
			return result;
		}

		public void saveScore(int uid, int score)
		{
			galbevio_saveScore(uid, score);
		}

		/// <summary>
		/// Native finalisation runs before the write to score_file.
		/// </summary>
		public void finishTests()
		{
			galbevio_finishScores();
			writeScore();
		}

		/// <summary>
		/// Writes to the path remembered by loadScore, so loadScore must have run first.
		/// </summary>
		public void writeScore()
		{
			IntPtr pathPtr = Marshal.StringToHGlobalAuto(score_file);
			galbevio_writeScores(pathPtr);
			Marshal.FreeHGlobal(pathPtr);
		}

		public void resetScore()
		{
			galbevio_resetScores();
		}

		public int getScore(int uid)
		{
			return galbevio_getScore(uid);
		}

		public string getData(string info)
		{
			IntPtr infoPtr = Marshal.StringToHGlobalAuto(info);
			IntPtr dataPtr = galbevio_getData(infoPtr);
			Marshal.FreeHGlobal(infoPtr);
			// The native buffer is copied into a managed string before galbevio_freeData releases
			// it.
			string result = Marshal.PtrToStringAuto(dataPtr);
			galbevio_freeData(dataPtr);
			return result;
		}

		public int saveData(string path, string data)
		{
			IntPtr dataPtr = Marshal.StringToHGlobalAuto(data);
			IntPtr pathPtr = Marshal.StringToHGlobalAuto(path);
			int result = galbevio_saveData(pathPtr, dataPtr);
			Marshal.FreeHGlobal(pathPtr);
			Marshal.FreeHGlobal(dataPtr);
			return result;
		}

		/// <summary>
		/// Like getData, copies the loaded native text into a managed string and then frees the
		/// native buffer.
		/// </summary>
		public string loadData(string path)
		{
			IntPtr pathPtr = Marshal.StringToHGlobalAuto(path);
			IntPtr dataPtr = galbevio_loadData(pathPtr);
			Marshal.FreeHGlobal(pathPtr);
			string result = Marshal.PtrToStringAuto(dataPtr);
			galbevio_freeData(dataPtr);
			return result;
		}

		/// <summary>
		/// Passes the text, val2 and a value derived from val2, e.g. val2 = 10 gives ((57 / 4 + 2)
		/// * 7 - 1) / 6 = (16 * 7 - 1) / 6 = 18 with integer division; a null native result yields
		/// an empty string.
		/// </summary>
		public string getString(string str, int val2)
		{
			IntPtr val3 = Marshal.StringToHGlobalAuto(str);
			int val4 = (((val2 * 5 + 7) / 4 + 2) * 7 - 1) / 6;
			IntPtr intPtr = galbevio_getString(val3, val2, val4);
			Marshal.FreeHGlobal(val3);
			string result = string.Empty;
			if (intPtr != IntPtr.Zero)
			{
				result = Marshal.PtrToStringAuto(intPtr);
				galbevio_freeData(intPtr);
			}
			return result;
		}

		/// <summary>
		/// ChineseChess, Gobang, Secure, XML, Json and Database run managed testers that return a
		/// double; the other listed IDs run natively and return the score directly; any other ID
		/// scores 0.
		/// </summary>
		public int doBenchmark(int type, string path)
		{
			double result = 0.0;
			int score = 0;
			switch (type)
			{
			case BenchmarkID.ChineseChess:
				result = new ChineseChessTester().doTest();
				break;
			case BenchmarkID.Gobang:
				result = new GobangTester().doTest();
				break;
			case BenchmarkID.Secure:
				result = new BenchmarkSecure().doTest();
				break;
			case BenchmarkID.XML:
				result = new XmlTester().doTest();
				break;
			case BenchmarkID.Json:
				result = new JsonTester().doTest();
				break;
			case BenchmarkID.Database:
				result = new SqlLiteTest(path).doTest();
				break;
			case BenchmarkID.RAM_Speed:
			case BenchmarkID.RAM_Access:
			case BenchmarkID.FFT:
			case BenchmarkID.GEMM:
			case BenchmarkID.MAP:
			case BenchmarkID.HASH:
			case BenchmarkID.PNG_Decode:
			case BenchmarkID.Physics_2D:
			case BenchmarkID.Physics_3D:
			case BenchmarkID.MultiThread:
			case BenchmarkID.MultiTask:
			case BenchmarkID.Storage:
			case BenchmarkID.Chess:
			case BenchmarkID.IMG_Decode:
			case BenchmarkID.IMG_Fisheye:
			case BenchmarkID.IMG_Blur:
			case BenchmarkID.RandomIO:
			{
				IntPtr pathPtr = Marshal.StringToHGlobalAuto(path);
				score = galbevio_benchmark(type, pathPtr);
				Marshal.FreeHGlobal(pathPtr);
				break;
			}
			default:
				score = 0;
				break;
			}
			// A native score below 1, or any managed test, falls back to the double scaled by 1000
			// and rounded: 1.2345 gives 1235; a native test returning 0 leaves result at 0 and
			// scores 0.
			if (score < 1)
			{
				score = (int)(result * 1000.0 + 0.5);
			}
			return score;
		}
	}
}
