// Stand-in for System.Data.OleDb off Windows: opens an Access connection's "Data Source" as an SQLite file.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		internal SqliteConnection cn;

		public OleDbConnection(string cnStr)
		{
			cn = new SqliteConnection(cnStr + ";FailIfMissing=True");
		}

		public void Open() { cn.Open(); }
		public void Close() { cn.Close(); }
		public void Dispose() { cn.Dispose(); }
		public OleDbCommand CreateCommand() { return new OleDbCommand { cmd = cn.CreateCommand() }; }
	}

	/// <summary>
	/// Has only Dispose, unlike the real OleDbCommand, which also offers CommandText, Parameters
	/// and Execute methods.
	/// </summary>
	public class OleDbCommand
	{
		internal SqliteCommand cmd;

		public void Dispose() { cmd.Dispose(); }
	}

	public class OleDbDataReader
	{
	}

	public class OleDbDataAdapter
	{
		internal SqliteDataAdapter adpt;

		public OleDbDataAdapter(string sql, OleDbConnection cn)
		{
			adpt = new SqliteDataAdapter(sql, cn.cn);
		}

		public int Fill(DataTable dt) { return adpt.Fill(dt); }
		public int Update(DataTable dt) { return adpt.Update(dt); }
	}

	public class OleDbCommandBuilder
	{
		public OleDbCommandBuilder(OleDbDataAdapter adpt)
		{
			new SqliteCommandBuilder(adpt.adpt);
		}
	}
}
