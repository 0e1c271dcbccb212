/*
 * Runs Form1.convert on temporary SQLite files that are opened through the OleDb classes, and
 * checks the results in the local MySQL database named by Form1.cnStr4MySql. Each source's
 * connection string is swapped before the call, either by reflection or by assignment.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using MySql.Data.MySqlClient;
using Xunit;

namespace mdb2MySql
{
	public class Tests
	{
		static string mdb(string sql)
		{
			// Writes the setup SQL into a new temporary file and returns a Jet-style connection
			// string that names that file.
			string f = Path.GetTempFileName();
			using (SqliteConnection cn = new SqliteConnection("Data Source=" + f))
			{
				cn.Open();
				new SqliteCommand(sql, cn).ExecuteNonQuery();
			}
			return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + f;
		}

		static object my(string sql)
		{
			using (MySqlConnection cn = new MySqlConnection(Form1.cnStr4MySql))
			{
				cn.Open();
				return new MySqlCommand(sql, cn).ExecuteScalar();
			}
		}

		[Theory]
		[InlineData("lpg", "cnStr", 0)]
		[InlineData("lpg2", "cnStr2", 1)]
		[InlineData("lpg4", "cnStr4", 2)]
		[InlineData("hoan", "cnStr4hoan", 3)]
		public void convertCopiesEachSource(string src, string field, int i)
		{
			string t = "t" + src;
			// field picks which connection string to replace, and i indexes the connections in the
			// order lpg, lpg2, lpg4, hoan.
			typeof(Form1).GetField(field).SetValue(null, mdb("CREATE TABLE " + t + " (id INT, d DATETIME, s TEXT); INSERT INTO " + t + " VALUES (1, '2020-01-31 00:00:00', 'a'), (2, NULL, NULL)"));
			my("DROP TABLE IF EXISTS " + t + "; CREATE TABLE " + t + " (id INT, d DATETIME, s VARCHAR(9))");
			Assert.Equal(2, Form1.convert(src, t));
			// A second run still gives 2, which shows the DELETE clears the rows before they are
			// inserted again.
			Assert.Equal(2, Form1.convert(src, t));
			Assert.Equal(ConnectionState.Closed, new[] { DbFunc.cn4lpg, DbFunc.cn4lpg2, DbFunc.cn4lpg4, DbFunc.cn4hoan }[i].cn.State);
			// The expected text is COUNT(*) 2, then MAX(d) taken from row 1 because NULL is
			// skipped, then COUNT(s) 1 because row 2 has a NULL s.
			Assert.Equal("2 2020-01-31 00:00:00 1", my("SELECT CONCAT_WS(' ', COUNT(*), MAX(d), COUNT(s)) FROM " + t));
		}

		[Fact]
		public void failuresWriteNothing()
		{
			my("DROP TABLE IF EXISTS tm; CREATE TABLE tm (id INT); INSERT INTO tm VALUES (7)");
			// The path does not exist, so the open fails and convert returns -1. A missing table
			// throws in Fill, before any DELETE, so tm keeps its 7.
			Form1.cnStr2 = "Data Source=/nonexistent/lpg2.mdb";
			Assert.Equal(-1, Form1.convert("lpg2", "tm"));
			Form1.cnStr = mdb("CREATE TABLE tm (id INT)");
			Assert.ThrowsAny<Exception>(() => Form1.convert("lpg", "nosuch"));
			Assert.Equal(7, my("SELECT id FROM tm"));
		}

		[Fact]
		public void cmbldrWritesBack()
		{
			// The primary key lets a command builder generate the UPDATE used below.
			Form1.cnStr = mdb("CREATE TABLE w (id INTEGER PRIMARY KEY, s TEXT); INSERT INTO w VALUES (1, 'a')");
			Assert.True(DbFunc.open4lpg());
			DbFunc.createAdapter("SELECT * FROM w");
			DbFunc.cmbldr(DbFunc.adpt1);
			DataTable dt = new DataTable();
			DbFunc.adpt1.Fill(dt);
			dt.Rows[0]["s"] = "b";
			DbFunc.adpt1.Update(dt);
			dt = new DataTable();
			DbFunc.adpt1.Fill(dt);
			Assert.Equal("b", dt.Rows[0]["s"]);
		}

		[Fact]
		public void startMakesControls()
		{
			// The form holds the source list, the table box and the button.
			Assert.Equal(3, new Form1().Controls.Count);
		}

		[Fact]
		public void dbdateAndRmSharp()
		{
			Assert.Equal("#2020/01/31#", DbFunc.dbdate("2020/01/31"));
			Assert.Equal("2020/01/31", DbFunc.rmSharp("#2020/01/31#"));
		}
	}
}
