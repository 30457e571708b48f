using System.Security.Cryptography;
using UnityEngine;
using MultiLanguage;

namespace com.galbevio.benchmark
{
	/// <summary>
	/// Test ids (1-25) and score-group ids (30-41) shared with the native library; changing a value
	/// changes which native test runs.
	/// </summary>
	public class BenchmarkID
	{
		public const int CPU_ARM = 0;

		public const int CPU_ARM64 = 1;

		public const int CPU_X86 = 2;

		public const int CPU_X64 = 3;

		public const int CPU_MIPS = 4;

		public const int CPU_MIPS64 = 5;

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

		public const int Garden_3D = 23;

		public const int Marooned_3D = 24;

		public const int RandomIO = 25;

		public const int MAX = 25;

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
		/// Returns an empty string for ids outside 30-41.
		/// </summary>
		public static string getScoreNameById(int id)
		{
			string result = string.Empty;
			switch (id)
			{
			case 30:
				result = MultiLanguage.Language.getString("SID_RAM");
				break;
			case 31:
				result = MultiLanguage.Language.getString("SID_CPU_MATH");
				break;
			case 32:
				result = MultiLanguage.Language.getString("SID_CPU_APP");
				break;
			case 33:
				result = MultiLanguage.Language.getString("SID_CPU_MULTI");
				break;
			case 34:
				result = MultiLanguage.Language.getString("SID_UX_SEC");
				break;
			case 35:
				result = MultiLanguage.Language.getString("SID_UX_DATA");
				break;
			case 36:
				result = MultiLanguage.Language.getString("SID_UX_GAME");
				break;
			case 37:
				result = MultiLanguage.Language.getString("SID_UX_IMG");
				break;
			case 38:
				result = MultiLanguage.Language.getString("SID_UX_IO");
				break;
			case 39:
				result = MultiLanguage.Language.getString("SID_3D_GARDEN");
				break;
			case 40:
				result = MultiLanguage.Language.getString("SID_3D_MAROONED");
				break;
			case 41:
				result = MultiLanguage.Language.getString("SID_ALL");
				break;
			}
			return result;
		}

		/// <summary>
		/// Ids 23 and 24 and unknown ids give an empty string, so the screen label would be blank.
		/// </summary>
		public static string getTestNameById(int id)
		{
			string result = string.Empty;
			switch (id)
			{
			case 3:
				result = MultiLanguage.Language.getString("BID_FFT");
				break;
			case 4:
				result = MultiLanguage.Language.getString("BID_GEMM");
				break;
			case 1:
				result = MultiLanguage.Language.getString("BID_RAM_Speed");
				break;
			case 5:
				result = MultiLanguage.Language.getString("BID_MAP");
				break;
			case 8:
				result = MultiLanguage.Language.getString("BID_2D_Physics");
				break;
			case 9:
				result = MultiLanguage.Language.getString("BID_3D_Physics");
				break;
			case 18:
				result = MultiLanguage.Language.getString("BID_Chess");
				break;
			case 2:
				result = MultiLanguage.Language.getString("BID_RAM_Access");
				break;
			case 6:
				result = MultiLanguage.Language.getString("BID_HASH");
				break;
			case 7:
				result = MultiLanguage.Language.getString("BID_PNG_Decode");
				break;
			case 20:
				result = MultiLanguage.Language.getString("BID_IMG_Decode");
				break;
			case 22:
				result = MultiLanguage.Language.getString("BID_IMG_Blur");
				break;
			case 21:
				result = MultiLanguage.Language.getString("BID_IMG_Fisheye");
				break;
			case 10:
				result = MultiLanguage.Language.getString("BID_MultiThread");
				break;
			case 11:
				result = MultiLanguage.Language.getString("BID_MultiTask");
				break;
			case 25:
				result = MultiLanguage.Language.getString("BID_RandomIO");
				break;
			case 12:
				result = MultiLanguage.Language.getString("BID_Storage");
				break;
			case 13:
				result = MultiLanguage.Language.getString("BID_Database");
				break;
			case 14:
				result = MultiLanguage.Language.getString("BID_XML");
				break;
			case 15:
				result = MultiLanguage.Language.getString("BID_Json");
				break;
			case 17:
				result = MultiLanguage.Language.getString("BID_ChineseChess");
				break;
			case 19:
				result = MultiLanguage.Language.getString("BID_Gobang");
				break;
			case 16:
				result = MultiLanguage.Language.getString("BID_Secure");
				break;
			}
			return result;
		}
	}
}
