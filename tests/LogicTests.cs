/*
 * Exercises the benchmark's managed code through its public calls and checks scores, stored files,
 * parsed values, texts and legal chess moves. Tests that touch files start from Engine.Fresh,
 * which resets the host and makes a new temporary data folder, so no test sees another's files.
 * Benchmark.Instance, Language and ConfigFileParser.options are shared statics, so tests clear or
 * restore them (resetScore, setLang(0), options.Clear, the low-memory setting). This works because
 * Engine.cs turns off parallel test runs for the whole assembly. Chess tests address squares as (x
 * file 0..8, y rank 0..9), and the side they move starts on ranks 0 to 3.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using com.galbevio.benchmark;
using com.galbevio.benchmark.platform.chinese.chess;
using com.galbevio.benchmark.platform.xml;
using MultiLanguage;
using UnityEngine;
using Xunit;

/// <summary>
/// The managed benchmark tests, the score store and the rules they rest on: parsers, settings,
/// SQLite tables, texts and Chinese chess moves.
/// </summary>
public class LogicTests
{
	/// <summary>
	/// Gives a path in a new, empty folder, because Engine.Fresh makes a fresh directory; it also
	/// resets the engine, so call it before building any other state.
	/// </summary>
	static string TempFile(string name)
	{
		return Path.Combine(Path.GetDirectoryName(Engine.Fresh()), name);
	}

	[Theory]
	[InlineData(19)]
	[InlineData(14)]
	[InlineData(15)]
	[InlineData(16)]
	[InlineData(17)]
	public void ManagedTestGivesScore(int id)
	{
		// Fresh returns the unity.data path inside the new folder, and that path is handed to the
		// test as its file.
		string path = Engine.Fresh();
		Assert.True(Benchmark.Instance.doBenchmark(id, path) > 0);
	}

	[Fact]
	public void DatabaseTestLeavesIndexedEmptyTable()
	{
		// Test 13 builds its database at the given path, and this test then reopens the file to
		// see what it left behind.
		string path = TempFile("bench.db");
		Assert.True(Benchmark.Instance.doBenchmark(13, path) > 0);
		SqliteDatabase db = new SqliteDatabase(path);
		db.Open();
		try
		{
			// count(*) comes back as a long, so the expected value must be 0L, not 0.
			Assert.Equal(0L, db.query("select count(*) as n from TestIndex")[0]["n"]);
			DataTable indexes = db.query("select name from sqlite_master where type='index' and tbl_name='TestIndex' order by name");
			// The query sorts by name, so the two index names are compared in a fixed order.
			Assert.Equal(new object[] { "IntIndex", "StrIndex" }, indexes.Rows.Select(r => r["name"]));
		}
		finally
		{
			db.close();
		}
	}

	/// <summary>
	/// Joins all eight fields with '|' so one string comparison covers every field, in the order
	/// id, first name, last name, two address lines, post code, city, country.
	/// </summary>
	static string Describe(PersonType p)
	{
		return string.Join("|", p.getId(), p.getFirstName(), p.getLastName(), p.getAddress1(), p.getAddress2(),
			p.getPostCode(), p.getCity(), p.getCountry());
	}

	[Fact]
	public void SaxAndDomReadTheSamePersons()
	{
		Engine.Fresh();
		string file = Application.streamingAssetsPath + "/person_300_xml";
		List<PersonType> sax, dom;
		// Each parser gets its own stream, opened at the start of the file.
		using (Stream s = File.OpenRead(file))
		{
			sax = new SaxParser().parser(s);
		}
		using (Stream s = File.OpenRead(file))
		{
			dom = new DOMParser().parser(s);
		}
		Assert.Equal(Enumerable.Range(1, 300), sax.Select(p => p.getId()));
		Assert.Equal("1|Lucy|Lee|248 High Street|Unit 27|75991|Madrid|Spain", Describe(sax[0]));
		// The DOM and SAX lists must match person by person, in file order.
		Assert.Equal(dom.Select(Describe), sax.Select(Describe));
		Assert.True(new XmlTester().doDOMTest(1, 0) > 0);
		Assert.True(new XmlTester().doDOMTest(0, 0) > 0);
		// Lists this process's open descriptors through /proc/self/fd and fails if any still links
		// to the XML file after the parsers and both doDOMTest calls. A descriptor that is not a
		// link gives a null LinkTarget, which is read as "" so it never matches.
		Assert.DoesNotContain(Directory.GetFiles("/proc/self/fd"),
			fd => (new FileInfo(fd).LinkTarget ?? "").EndsWith("/person_300_xml"));
	}

	[Fact]
	public void ScoresPersist()
	{
		Benchmark b = Benchmark.Instance;
		string file = Engine.Fresh();
		// The 5 is saved only in memory. The test expects loadScore on a file not yet written to
		// return 0 and to leave score 1 at 0 afterwards.
		b.saveScore(1, 5);
		Assert.Equal(0, b.loadScore(file));
		Assert.Equal(0, b.getScore(1));
		// Five (id, score) rows; the 5 that loadScore must return later equals this row count.
		int[,] scores = { { 1, 100 }, { 2, 50 }, { 6, 7 }, { 16, 3 }, { 24, 9 } };
		for (int i = 0; i < scores.GetLength(0); i++)
		{
			b.saveScore(scores[i, 0], scores[i, 1]);
		}
		b.writeScore();
		// Clearing memory after writing means the scores checked next can only come from the file.
		b.resetScore();
		Assert.Equal(0, b.getScore(2));
		Assert.Equal(5, b.loadScore(file));
		Assert.Equal(100, b.getScore(1));
		Assert.Equal(50, b.getScore(2));
		// Clears the singleton again so these scores do not reach later tests.
		b.resetScore();
	}

	/// <summary>
	/// Cases: Adreno 530 and 440 give true and 420 gives false; Mali-T880 gives true and Mali-T760,
	/// with or without MP8, gives false. The same GeForce gives true with low memory "1" and false
	/// with "0".
	/// </summary>
	[Theory]
	[InlineData("Qualcomm", "Adreno (TM) 530", "1", true)]
	[InlineData("Qualcomm", "Adreno (TM) 420", "1", false)]
	[InlineData("Qualcomm", "Adreno (TM) 440", "1", true)]
	[InlineData("ARM", "Mali-T880", "1", true)]
	[InlineData("ARM", "Mali-T760", "1", false)]
	[InlineData("ARM", "Mali-T760 MP8", "1", false)]
	[InlineData("NVIDIA Corporation", "GeForce GTX 1080", "1", true)]
	[InlineData("NVIDIA Corporation", "GeForce GTX 1080", "0", false)]
	public void ShadowRules(string vendor, string name, string lowMemory, bool expected)
	{
		Benchmark b = Benchmark.Instance;
		Engine.Fresh();
		try
		{
			// A previous true result must not survive the next check.
			Engine.Setting("ABENCHMARK_LOWMEMORY", "1");
			b.checkShadow();
			Assert.True(b.isLowShadow());
			// Engine.Setting sets the variable both for .NET and for native code through setenv,
			// so whichever side reads it sees the same value.
			Engine.Setting("ABENCHMARK_LOWMEMORY", lowMemory);
			SystemInfo.graphicsDeviceVendor = vendor;
			SystemInfo.graphicsDeviceName = name;
			b.checkShadow();
			Assert.Equal(expected, b.isLowShadow());
		}
		finally
		{
			// A null removes the managed variable and sets the native one to empty, so later tests
			// run without the low-memory setting.
			Engine.Setting("ABENCHMARK_LOWMEMORY", null);
		}
	}

	[Fact]
	public void ConfigFileLines()
	{
		string file = TempFile("config.txt");
		// Traced against the expected map: the "//" line and the line without '=' give nothing,
		// spaces around key and value are trimmed, quotes are removed, "// inline" is cut from
		// height, the later width=1920 replaces 1280, and url gets no entry.
		File.WriteAllLines(file, new[]
		{
			"// note=1", "no equals sign", " width = 1280 ", "name = \"Bench\"", "height=720 // inline",
			"width=1920", "url = //host",
		});
		// options is a static dictionary, so it is emptied first to compare only this file's
		// entries.
		ConfigFileParser.options.Clear();
		ConfigFileParser.Parse(file);
		Dictionary<string, string> expected = new Dictionary<string, string>
		{
			{ "width", "1920" }, { "name", "Bench" }, { "height", "720" },
		};
		Assert.Equal(expected, ConfigFileParser.options);
	}

	[Fact]
	public void ConfigValueConversions()
	{
		Assert.True(ConfigFileParser.ConfigStringToBool("true"));
		// Only "true" in any letter case gives true; "yes" gives false.
		Assert.False(ConfigFileParser.ConfigStringToBool("False"));
		Assert.True(ConfigFileParser.ConfigStringToBool("TRUE"));
		Assert.False(ConfigFileParser.ConfigStringToBool("yes"));
		Assert.Equal(2.5f, ConfigFileParser.ConfigStringToFloat("2.5"));
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		// With ',' as the decimal separator "2.5" must still read as 2.5, so the conversion cannot
		// depend on the current culture; the culture is restored in finally.
		CultureInfo.CurrentCulture = comma;
		try
		{
			Assert.Equal(2.5f, ConfigFileParser.ConfigStringToFloat("2.5"));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		// Text that does not parse gives 0 instead of throwing; "4x" for int does the same.
		Assert.Equal(0f, ConfigFileParser.ConfigStringToFloat("fast"));
		Assert.Equal(42, ConfigFileParser.ConfigStringToInt("42"));
		Assert.Equal(0, ConfigFileParser.ConfigStringToInt("4x"));
	}

	[Fact]
	public void QueryGivesTypedRows()
	{
		SqliteDatabase db = new SqliteDatabase(TempFile("table.db"));
		db.Open();
		try
		{
			db.execSQL("create table t (id integer, name text, note text, ratio real, raw blob)");
			db.execSQL("insert into t values (1, 'one', null, 2.5, x'0102'), (2, 'two', 'x', 0.5, null)");
			DataTable table = db.query("select id, name, note, ratio, raw from t order by id");
			Assert.Equal(new[] { "id", "name", "note", "ratio", "raw" }, table.Columns);
			Assert.Equal(2, table.Count());
			DataRow row = table[0];
			// Expected types by column storage: integer becomes long, real becomes double, blob
			// becomes byte[], and SQL null becomes null.
			Assert.Equal(1L, row["id"]);
			Assert.Equal("one", row["name"]);
			Assert.True(row.ContainsKey("note"));
			Assert.Null(row["note"]);
			Assert.Equal(2.5, row["ratio"]);
			Assert.Equal(new byte[] { 1, 2 }, row["raw"]);
			// An unknown column also gives null instead of throwing, so only ContainsKey tells a
			// null column from a missing one.
			Assert.Null(row["missing"]);
			Assert.Equal("x", table[1]["note"]);
			SQLiteStatement stmt = db.compileStatement("insert into t (id, name) values (?, ?)");
			// SQLite counts ? parameters from 1, so 1 fills id and 2 fills name; the non-ASCII
			// name checks that text survives the round trip.
			stmt.bindLong(1, 3);
			stmt.bindString(2, "Grüße");
			stmt.execute();
			stmt.close();
			Assert.Equal("Grüße", db.query("select name from t where id = 3")[0]["name"]);
		}
		finally
		{
			db.close();
		}
	}

	[Fact]
	public void TableAndSqlErrorsThrow()
	{
		DataTable table = new DataTable();
		table.Columns.Add("a");
		// Two values for a one-column table make AddRow throw IndexOutOfRangeException.
		Assert.Throws<IndexOutOfRangeException>(() => table.AddRow(new object[] { 1, 2 }));
		SqliteDatabase db = new SqliteDatabase(TempFile("error.db"));
		db.Open();
		try
		{
			// SQLite's own error text reaches the exception message: "no such table" here, and
			// "syntax error" for the misspelled keyword below.
			Assert.Contains("no such table", Assert.Throws<SqliteException>(() => db.query("select * from missing")).Message);
			Assert.Contains("syntax error", Assert.Throws<SqliteException>(() => db.execSQL("create tabel x (a)")).Message);
		}
		finally
		{
			db.close();
		}
	}

	static readonly string[] UiKeys =
	{
		"app_name", "start", "exit", "loading", "testing_wait", "stop_test", "resolution", "real_time_shadow",
		"rts_yes", "rts_no", "BID_3D_Marooned", "SID_3D_GARDEN", "SID_3D_MAROONED",
	};

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void EveryTextExists(int lang)
	{
		try
		{
			Language.setLang(lang);
			// Test names are checked for ids 1 to 25 except 23 and 24; score names for Range(30,
			// 12), which is ids 30 to 41.
			foreach (int id in Enumerable.Range(1, 25).Where(i => i != 23 && i != 24))
			{
				Assert.False(string.IsNullOrEmpty(BenchmarkID.getTestNameById(id)), "test " + id);
			}
			foreach (int id in Enumerable.Range(30, 12))
			{
				Assert.False(string.IsNullOrEmpty(BenchmarkID.getScoreNameById(id)), "score " + id);
			}
			foreach (string key in UiKeys)
			{
				Assert.False(string.IsNullOrEmpty(Language.getString(key)), key);
			}
		}
		finally
		{
			// Language is static, so language 0 is put back even when an assertion fails.
			Language.setLang(0);
		}
	}

	[Fact]
	public void LanguagesDifferAndUnknownKeyThrows()
	{
		try
		{
			string[] start = new string[3], loading = new string[3];
			for (int lang = 0; lang < 3; lang++)
			{
				Language.setLang(lang);
				start[lang] = Language.getString("start");
				loading[lang] = Language.getString("loading");
			}
			Assert.NotEqual(start[0], start[1]);
			// Language indexes 0, 1 and 2 must give these three loading texts, in that order.
			Assert.Equal(new[] { "Loading", "加载中", "載入中" }, loading);
			// An unknown key throws KeyNotFoundException rather than giving an empty text.
			Assert.Throws<KeyNotFoundException>(() => Language.getString("no_such_key"));
		}
		finally
		{
			Language.setLang(0);
		}
	}

	static bool Legal(State s, int fx, int fy, int tx, int ty)
	{
		// Asks the piece on the from-square whether the move is legal for the given state.
		return s.getPiece(fx, fy).isLegalMove(s, fx, fy, tx, ty);
	}

	static void Play(State s, int fx, int fy, int tx, int ty)
	{
		Assert.True(Legal(s, fx, fy, tx, ty), fx + "," + fy + " to " + tx + "," + ty);
		// The piece on the target square is read before the move and passed to Move as the one
		// captured. These tests move one side several times in a row.
		s.makeMove(new Move(fx, fy, tx, ty, s.getPiece(tx, ty)));
	}

	[Fact]
	public void ChessRules()
	{
		State s = new State();
		// From the opening position each side has 44 moves.
		Assert.Equal(44, s.generateAllMove(0).Count);
		Assert.Equal(44, s.generateAllMove(1).Count);
		// Horse: the elephant on its leg blocks it until it moves away.
		Assert.False(Legal(s, 1, 0, 3, 1));
		Play(s, 2, 0, 4, 2);
		Assert.True(Legal(s, 1, 0, 3, 1));
		// Elephant: stays on its own side of the river.
		Play(s, 4, 2, 2, 4);
		Assert.True(Legal(s, 2, 4, 0, 2));
		// (4,6) would put the elephant past the river, on ranks 5 and above.
		Assert.False(Legal(s, 2, 4, 4, 6));
		// Cannon: captures over exactly one screen, never none or two.
		Assert.True(Legal(s, 1, 2, 1, 9));
		Assert.False(Legal(s, 1, 2, 1, 7));
		Play(s, 7, 2, 4, 2);
		// The cannon now on (4,2) jumps the soldier on (4,3) and takes the enemy soldier on (4,6).
		// Going on to (4,9) would need it to jump two pieces, (4,3) and (4,6).
		Assert.True(Legal(s, 4, 2, 4, 6));
		Assert.False(Legal(s, 4, 2, 4, 9));
		// Soldier: sideways only after crossing the river, never back.
		Assert.False(Legal(s, 0, 3, 1, 3));
		Play(s, 0, 3, 0, 4);
		Play(s, 0, 4, 0, 5);
		Assert.True(Legal(s, 0, 5, 1, 5));
		Assert.False(Legal(s, 0, 5, 0, 4));
		// General: one step at a time inside the palace.
		Play(s, 4, 0, 4, 1);
		Play(s, 4, 1, 5, 1);
		// x 6 is outside the palace files 3 to 5, and rank 3 below is outside palace ranks 0 to 2.
		Assert.False(Legal(s, 5, 1, 6, 1));
		Play(s, 5, 1, 5, 2);
		Assert.False(Legal(s, 5, 2, 5, 3));
		// Advisor: one diagonal step inside the palace.
		Assert.True(Legal(s, 3, 0, 4, 1));
		Assert.False(Legal(s, 3, 0, 3, 1));
		Play(s, 3, 0, 4, 1);
		Play(s, 4, 1, 3, 2);
		// (2,1) would take the advisor outside the palace.
		Assert.False(Legal(s, 3, 2, 2, 1));
		// Chariot: along its lines up to the first piece, taking it only if it is the enemy's.
		Assert.True(Legal(s, 8, 0, 8, 2));
		// (8,3) holds its own soldier, and (8,6) is past that soldier.
		Assert.False(Legal(s, 8, 0, 8, 3));
		Assert.False(Legal(s, 8, 0, 8, 6));
		Play(s, 1, 2, 1, 9);
		Assert.True(Legal(s, 0, 9, 1, 9) && Legal(s, 0, 0, 0, 2));
		// After the cannon takes the horse on (1,9), the enemy chariot on (0,9) can take the
		// cannon but cannot pass it to reach (2,9).
		Assert.False(Legal(s, 0, 9, 2, 9));
	}

	[Fact]
	public void GeneralsFacingOnAnOpenFileCanTakeEachOther()
	{
		State s = new State();
		// The soldier walks from (4,3) up the centre file and takes the enemy soldier on (4,6). It
		// then stands between the generals, so 4,0 to 4,9 is illegal.
		Play(s, 4, 3, 4, 4);
		Play(s, 4, 4, 4, 5);
		Play(s, 4, 5, 4, 6);
		Assert.False(Legal(s, 4, 0, 4, 9));
		// Moving the soldier aside to (3,6) leaves the file empty, so either general may take the
		// other. Without that open line the general still moves one step only, so (4,2) is
		// illegal.
		Play(s, 4, 6, 3, 6);
		Assert.True(Legal(s, 4, 0, 4, 9) && Legal(s, 4, 9, 4, 0));
		Assert.False(Legal(s, 4, 0, 4, 2));
	}
}
