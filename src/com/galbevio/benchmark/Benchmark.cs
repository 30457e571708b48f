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
	/// <summary>
	/// Lazily created singleton around the native benchmark library and the managed tests.
	/// </summary>
	public class Benchmark
	{
		private const string dll_name = "abenchmark";

		/// <summary>
		/// Volatile, so the double-checked lock in Instance never hands out a half-built object.
		/// </summary>
		private static volatile Benchmark _instance;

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
		/// Sets the low-shadow flag only when the library reports low memory, and then only for
		/// GPUs it can classify. Any other vendor always sets it.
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
					// Expects names like "adreno (tm) 530". If the rest is not a bare number,
					// Parse throws FormatException and the flag stays false.
					string text = graphicsDeviceName.ToLower().Replace("adreno (tm) ", string.Empty);
					try
					{
						int num = int.Parse(text);
						if (num >= 500)
						{
							_isLowShadow = true;
						}
						else if (num >= 400 && num < 500 && num != 405 && num != 418 && num != 420 && num != 430)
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
					// The names are lowercased before " MP" is removed, so that replace never
					// matches; a name like "mali-t760 mp8" fails to parse and leaves the flag
					// false.
					string text2 = graphicsDeviceName.ToLower().Replace("mali-t", string.Empty).Replace("mali-", string.Empty)
						.Replace(" MP", string.Empty);
					try
					{
						int num2 = int.Parse(text2);
						if (num2 >= 800)
						{
							_isLowShadow = true;
						}
						else if (num2 >= 700 && num2 < 800 && num2 != 760 && num2 != 720)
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

		public void onFinishCallBack(string path)
		{
			// Reads the companion files named with the suffixes "1" and "2", for example
			// unity.data1 and unity.data2.
			string info = loadData(path + "1");
			string info2 = loadData(path + "2");
			// Each string is copied to unmanaged memory and freed right after the native call, so
			// the library must not keep the pointers.
			IntPtr path2 = Marshal.StringToHGlobalAuto(path);
			IntPtr data = Marshal.StringToHGlobalAuto(info);
			IntPtr data2 = Marshal.StringToHGlobalAuto(info2);
			galbevio_finishCallBack(path2, data, data2);
			Marshal.FreeHGlobal(path2);
			Marshal.FreeHGlobal(data);
			Marshal.FreeHGlobal(data2);
		}

		public void onStartCallBack(string data)
		{
			IntPtr data2 = Marshal.StringToHGlobalAuto(data);
			galbevio_startCallBack(data2);
			Marshal.FreeHGlobal(data2);
		}

		public int loadScore(string path)
		{
			score_file = path;
			IntPtr path2 = Marshal.StringToHGlobalAuto(score_file);
			int result = galbevio_loadScores(path2);
			Marshal.FreeHGlobal(path2);
			return result;
		}

		public void saveScore(int uid, int score)
		{
			galbevio_saveScore(uid, score);
		}

		public void finishTests()
		{
			galbevio_finishScores();
			writeScore();
		}

		public void writeScore()
		{
			IntPtr path = Marshal.StringToHGlobalAuto(score_file);
			galbevio_writeScores(path);
			Marshal.FreeHGlobal(path);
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
			IntPtr intPtr = Marshal.StringToHGlobalAuto(info);
			IntPtr intPtr2 = galbevio_getData(intPtr);
			Marshal.FreeHGlobal(intPtr);
			// The native buffer is copied into a managed string before galbevio_freeData releases
			// it.
			string result = Marshal.PtrToStringAuto(intPtr2);
			galbevio_freeData(intPtr2);
			return result;
		}

		public int saveData(string path, string data)
		{
			IntPtr data2 = Marshal.StringToHGlobalAuto(data);
			IntPtr path2 = Marshal.StringToHGlobalAuto(path);
			int result = galbevio_saveData(path2, data2);
			Marshal.FreeHGlobal(path2);
			Marshal.FreeHGlobal(data2);
			return result;
		}

		public string loadData(string path)
		{
			IntPtr path2 = Marshal.StringToHGlobalAuto(path);
			IntPtr intPtr = galbevio_loadData(path2);
			Marshal.FreeHGlobal(path2);
			string result = Marshal.PtrToStringAuto(intPtr);
			galbevio_freeData(intPtr);
			return result;
		}

		public string getString(string str, int val2)
		{
			IntPtr val3 = Marshal.StringToHGlobalAuto(str);
			// Integer math, for example val2 = 10: ((57/4 + 2) * 7 - 1) / 6 = (16*7 - 1)/6 = 111/6
			// = 18.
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

		public int doBenchmark(int type, string path)
		{
			double num = 0.0;
			int num2 = 0;
			switch (type)
			{
			case BenchmarkID.ChineseChess:
			{
				ChineseChessTester chineseChessTester = new ChineseChessTester();
				num = chineseChessTester.doTest();
				break;
			}
			case BenchmarkID.Gobang:
			{
				GobangTester gobangTester = new GobangTester();
				num = gobangTester.doTest();
				break;
			}
			case BenchmarkID.Secure:
			{
				BenchmarkSecure benchmarkSecure = new BenchmarkSecure();
				num = benchmarkSecure.doTest();
				break;
			}
			case BenchmarkID.XML:
			{
				XmlTester xmlTester = new XmlTester();
				num = xmlTester.doTest();
				break;
			}
			case BenchmarkID.Json:
			{
				JsonTester jsonTester = new JsonTester();
				num = jsonTester.doTest();
				break;
			}
			case BenchmarkID.Database:
			{
				SqlLiteTest sqlLiteTest = new SqlLiteTest(path);
				num = sqlLiteTest.doTest();
				break;
			}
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
				IntPtr path2 = Marshal.StringToHGlobalAuto(path);
				num2 = galbevio_benchmark(type, path2);
				Marshal.FreeHGlobal(path2);
				break;
			}
			default:
				num2 = 0;
				break;
			}
			// Managed tests return 0 from the native side, so their seconds-based result is scaled
			// by 1000 and rounded. For example, 1.2345 gives 1235. A native result below 1 falls
			// through to the same formula and becomes 0.
			if (num2 < 1)
			{
				num2 = (int)(num * 1000.0 + 0.5);
			}
			return num2;
		}
	}
}
