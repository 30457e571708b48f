/*
 * Defines the integer IDs shared by the benchmark code and maps them to localised display names.
 * CPU architecture codes occupy 0 to 5, individual tests 1 to 25 bounded by MIN and MAX, and score
 * groups 30 to 41 bounded by SID_MIN and SID_MAX, so the CPU codes overlap test IDs and only
 * context tells them apart. The two lookups pass a fixed key to MultiLanguage.Language.getString
 * and return an empty string for any ID without a case.
 */
using System.Security.Cryptography;
using UnityEngine;
using MultiLanguage;

namespace com.galbevio.benchmark
{
	public class BenchmarkID
	{
		public const int CPU_ARM = 0;

		public const int CPU_ARM64 = 1;

		public const int CPU_X86 = 2;

		public const int CPU_X64 = 3;

		public const int CPU_MIPS = 4;

		public const int CPU_MIPS64 = 5;

		/// <summary>
		/// MIN and MAX mirror RAM_Speed and RandomIO; a test added past 25 must move MAX with it.
		/// </summary>
		public const int MIN = 1;

		public const int RAM_Speed = 1;

		public const int RAM_Access = 2;

		public const int FFT = 3;

		public const int GEMM = 4;

		public const int MAP = 5;

		public const int HASH = 6;

		public const int PNG_Decode = 7;

		public const int Physics_2D = 8;

		public const int Physics_3D = 9;

		public const int MultiThread = 10;

		public const int MultiTask = 11;

		public const int Storage = 12;

		/// <summary>
		/// Database sits at 13 although OnLoadUX runs it after RandomIO, so run order does not
		/// follow ID order.
		/// </summary>
		public const int Database = 13;

		public const int XML = 14;

		public const int Json = 15;

		public const int Secure = 16;

		public const int ChineseChess = 17;

		public const int Chess = 18;

		public const int Gobang = 19;

		public const int IMG_Decode = 20;

		public const int IMG_Fisheye = 21;

		public const int IMG_Blur = 22;

		/// <summary>
		/// Garden_3D and Marooned_3D have no case in getTestNameById or in the dispatch of
		/// Benchmark.doBenchmark, so they get an empty name and a score of 0 there.
		/// </summary>
		public const int Garden_3D = 23;

		public const int Marooned_3D = 24;

		public const int RandomIO = 25;

		public const int MAX = 25;

		/// <summary>
		/// Score-group IDs start at 30, clear of the test range; SID_ALL is the last group and
		/// equals SID_MAX.
		/// </summary>
		public const int SID_MIN = 30;

		public const int SID_RAM = 30;

		public const int SID_CPU_MATH = 31;

		public const int SID_CPU_APP = 32;

		public const int SID_CPU_MULTI = 33;

		public const int SID_UX_SEC = 34;

		public const int SID_UX_DATA = 35;

		public const int SID_UX_GAME = 36;

		public const int SID_UX_IMG = 37;

		public const int SID_UX_IO = 38;

		public const int SID_3D_GARDEN = 39;

		public const int SID_3D_MAROONED = 40;

		public const int SID_ALL = 41;

		public const int SID_MAX = 41;

		/// <summary>
		/// Each score-group ID uses its own constant name as the localisation key, e.g. SID_UX_IO
		/// looks up "SID_UX_IO"; IDs outside 30 to 41 return an empty string.
		/// </summary>
		public static string getScoreNameById(int id)
		{
			string result = string.Empty;
			switch (id)
			{
			case SID_RAM:
				result = MultiLanguage.Language.getString("SID_RAM");
				break;
			case SID_CPU_MATH:
				result = MultiLanguage.Language.getString("SID_CPU_MATH");
				break;
			case SID_CPU_APP:
				result = MultiLanguage.Language.getString("SID_CPU_APP");
				break;
			case SID_CPU_MULTI:
				result = MultiLanguage.Language.getString("SID_CPU_MULTI");
				break;
			case SID_UX_SEC:
				result = MultiLanguage.Language.getString("SID_UX_SEC");
				break;
			case SID_UX_DATA:
				result = MultiLanguage.Language.getString("SID_UX_DATA");
				break;
			case SID_UX_GAME:
				result = MultiLanguage.Language.getString("SID_UX_GAME");
				break;
			case SID_UX_IMG:
				result = MultiLanguage.Language.getString("SID_UX_IMG");
				break;
			case SID_UX_IO:
				result = MultiLanguage.Language.getString("SID_UX_IO");
				break;
			case SID_3D_GARDEN:
				result = MultiLanguage.Language.getString("SID_3D_GARDEN");
				break;
			case SID_3D_MAROONED:
				result = MultiLanguage.Language.getString("SID_3D_MAROONED");
				break;
			case SID_ALL:
				result = MultiLanguage.Language.getString("SID_ALL");
				break;
			}
			return result;
		}

		/// <summary>
		/// Test keys add a BID_ prefix to the constant name, except the physics tests, whose keys
		/// put the dimension first, e.g. "BID_2D_Physics"; OnLoadUX shows these names before each
		/// test.
		/// </summary>
		public static string getTestNameById(int id)
		{
			string result = string.Empty;
			switch (id)
			{
			case FFT:
				result = MultiLanguage.Language.getString("BID_FFT");
				break;
			case GEMM:
				result = MultiLanguage.Language.getString("BID_GEMM");
				break;
			case RAM_Speed:
				result = MultiLanguage.Language.getString("BID_RAM_Speed");
				break;
			case MAP:
				result = MultiLanguage.Language.getString("BID_MAP");
				break;
			case Physics_2D:
				result = MultiLanguage.Language.getString("BID_2D_Physics");
				break;
			case Physics_3D:
				result = MultiLanguage.Language.getString("BID_3D_Physics");
				break;
			case Chess:
				result = MultiLanguage.Language.getString("BID_Chess");
				break;
			case RAM_Access:
				result = MultiLanguage.Language.getString("BID_RAM_Access");
				break;
			case HASH:
				result = MultiLanguage.Language.getString("BID_HASH");
				break;
			case PNG_Decode:
				result = MultiLanguage.Language.getString("BID_PNG_Decode");
				break;
			case IMG_Decode:
				result = MultiLanguage.Language.getString("BID_IMG_Decode");
				break;
			case IMG_Blur:
				result = MultiLanguage.Language.getString("BID_IMG_Blur");
				break;
			case IMG_Fisheye:
				result = MultiLanguage.Language.getString("BID_IMG_Fisheye");
				break;
			case MultiThread:
				result = MultiLanguage.Language.getString("BID_MultiThread");
				break;
			case MultiTask:
				result = MultiLanguage.Language.getString("BID_MultiTask");
				break;
			case RandomIO:
				result = MultiLanguage.Language.getString("BID_RandomIO");
				break;
			case Storage:
				result = MultiLanguage.Language.getString("BID_Storage");
				break;
			case Database:
				result = MultiLanguage.Language.getString("BID_Database");
				break;
			case XML:
				result = MultiLanguage.Language.getString("BID_XML");
				break;
			case Json:
				result = MultiLanguage.Language.getString("BID_Json");
				break;
			case ChineseChess:
				result = MultiLanguage.Language.getString("BID_ChineseChess");
				break;
			case Gobang:
				result = MultiLanguage.Language.getString("BID_Gobang");
				break;
			case Secure:
				result = MultiLanguage.Language.getString("BID_Secure");
				break;
			}
			return result;
		}
	}
}
