/*
 * Holds every UI text in one static table, with an array per key and one string per language. It
 * serves the entry at a shared index that setLang changes for all callers at once. getString does
 * a key lookup and then an array index, so each array has to list its languages in the same order
 * and at the same length.
 */
using System.Collections.Generic;

namespace MultiLanguage
{
	/// <summary>
	/// UI texts by key in English (0, the default), Simplified Chinese (1) and Traditional Chinese (2).
	/// An unknown key throws KeyNotFoundException, so callers keep their own default text.
	/// </summary>
	public static class Language
	{
		/// <summary>
		/// Shared by every caller; 0 selects the first entry of each array.
		/// </summary>
		private static int lang = 0;

		/// <summary>
		/// The initializer adds keys with Add, so a repeated key throws during the class's static
		/// initialisation. Every array here holds three entries; one with fewer would throw
		/// IndexOutOfRangeException when its missing language is selected.
		/// </summary>
		private static readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]>
		{
			{ "app_name", new string[] { "Unity Benchmark", "Unity 性能测试", "Unity 效能測試" } },
			{ "start", new string[] { "Start", "开始测试", "開始測試" } },
			{ "exit", new string[] { "Exit", "退出", "離開" } },
			{ "loading", new string[] { "Loading", "加载中", "載入中" } },
			{ "testing_wait", new string[] { "Testing, please wait...", "正在测试，请稍候...", "正在測試，請稍候..." } },
			{ "stop_test", new string[] { "Stop test", "停止测试", "停止測試" } },
			{ "offscreen_rendering", new string[] { "Offscreen Rendering", "离屏渲染", "離屏渲染" } },
			{ "resolution", new string[] { "Resolution", "分辨率", "解析度" } },
			{ "real_time_shadow", new string[] { "Real-time shadows", "实时阴影", "即時陰影" } },
			{ "rts_yes", new string[] { "Yes", "是", "是" } },
			{ "rts_no", new string[] { "No", "否", "否" } },
			{ "BID_3D_Marooned", new string[] { "Marooned", "Marooned", "Marooned" } },
			{ "BID_3D_Garden", new string[] { "Garden", "Garden", "Garden" } },
			{ "SID_RAM", new string[] { "RAM", "内存", "記憶體" } },
			{ "SID_CPU_MATH", new string[] { "CPU math", "CPU 数学运算", "CPU 數學運算" } },
			{ "SID_CPU_APP", new string[] { "CPU apps", "CPU 常用应用", "CPU 常用應用" } },
			{ "SID_CPU_MULTI", new string[] { "CPU multi-core", "CPU 多核", "CPU 多核心" } },
			{ "SID_UX_SEC", new string[] { "UX security", "UX 安全", "UX 安全" } },
			{ "SID_UX_DATA", new string[] { "UX data", "UX 数据处理", "UX 資料處理" } },
			{ "SID_UX_GAME", new string[] { "UX games", "UX 游戏", "UX 遊戲" } },
			{ "SID_UX_IMG", new string[] { "UX images", "UX 图像处理", "UX 影像處理" } },
			{ "SID_UX_IO", new string[] { "UX I/O", "UX 读写", "UX 讀寫" } },
			{ "SID_3D_GARDEN", new string[] { "Garden", "Garden", "Garden" } },
			{ "SID_3D_MAROONED", new string[] { "Marooned", "Marooned", "Marooned" } },
			{ "SID_ALL", new string[] { "Total", "总分", "總分" } },
			{ "BID_FFT", new string[] { "FFT", "FFT 傅里叶变换", "FFT 傅立葉轉換" } },
			{ "BID_GEMM", new string[] { "GEMM", "GEMM 矩阵乘法", "GEMM 矩陣乘法" } },
			{ "BID_RAM_Speed", new string[] { "RAM speed", "内存速度", "記憶體速度" } },
			{ "BID_MAP", new string[] { "MAP", "MAP", "MAP" } },
			{ "BID_2D_Physics", new string[] { "2D physics", "2D 物理", "2D 物理" } },
			{ "BID_3D_Physics", new string[] { "3D physics", "3D 物理", "3D 物理" } },
			{ "BID_Chess", new string[] { "Chess", "国际象棋", "西洋棋" } },
			{ "BID_RAM_Access", new string[] { "RAM access", "内存访问", "記憶體存取" } },
			{ "BID_HASH", new string[] { "Hash", "哈希", "雜湊" } },
			{ "BID_PNG_Decode", new string[] { "PNG decode", "PNG 解码", "PNG 解碼" } },
			{ "BID_IMG_Decode", new string[] { "Image decode", "图像解码", "影像解碼" } },
			{ "BID_IMG_Blur", new string[] { "Image blur", "图像模糊", "影像模糊" } },
			{ "BID_IMG_Fisheye", new string[] { "Fisheye effect", "鱼眼效果", "魚眼效果" } },
			{ "BID_MultiThread", new string[] { "Multi-thread", "多线程", "多執行緒" } },
			{ "BID_MultiTask", new string[] { "Multi-task", "多任务", "多工" } },
			{ "BID_RandomIO", new string[] { "Random I/O", "随机读写", "隨機讀寫" } },
			{ "BID_Storage", new string[] { "Storage", "存储", "儲存" } },
			{ "BID_Database", new string[] { "Database", "数据库", "資料庫" } },
			{ "BID_XML", new string[] { "XML", "XML 解析", "XML 解析" } },
			{ "BID_Json", new string[] { "JSON", "JSON 解析", "JSON 解析" } },
			{ "BID_ChineseChess", new string[] { "Chinese chess", "中国象棋", "中國象棋" } },
			{ "BID_Gobang", new string[] { "Gobang", "五子棋", "五子棋" } },
			{ "BID_Secure", new string[] { "Security", "安全", "安全" } }
		};

		/// <summary>
		/// 0 English, 1 Simplified Chinese, 2 Traditional Chinese.
		/// </summary>
		public static void setLang(int value)
		{
			// There is no range check: a value such as 3 is stored, and after that every getString
			// throws IndexOutOfRangeException, since no array has a fourth entry.
			lang = value;
		}

		public static string getString(string key)
		{
			// With lang 1, getString("exit") finds the array for exit and returns its second
			// entry, 退出; a null key throws ArgumentNullException from the dictionary.
			return texts[key][lang];
		}
	}
}
