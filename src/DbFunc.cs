/*
 * Holds static OLE DB and MySQL connections, commands and adapters shared across the program, with
 * paired open and close methods for each connection string read from Form1. Callers open a
 * connection first, then use its commands or build an adapter on it, and close it afterwards. The
 * open methods catch any exception and report it only as false. The three lpg connections all
 * share cmd1 and cmd2, so those commands belong to whichever connection was opened last. Two
 * helpers add and strip # around text for OLE DB SQL.
 */
using System;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Data.OleDb;
using System.Data.Odbc;

namespace mdb2MySql
{
	class DbFunc
	{
		public static MySqlConnection cn4MySql;
		public static MySqlConnection cn4MySqlHoan;
		public static MySqlCommand cmd4MySql;
		public static MySqlCommand cmd4MySqlHoan;
		public static OleDbConnection cn4lpg;
		public static OleDbConnection cn4lpg2;
		public static OleDbConnection cn4lpg4;
		public static OleDbConnection cn4hoan;
		/// <summary>
		/// Each of open4lpg, open4lpg2 and open4lpg4 reassigns cmd1 and cmd2 to commands on its own
		/// connection.
		/// </summary>
		public static OleDbCommand cmd1;
		public static OleDbCommand cmd2;
		public static OleDbCommand cmd3;
		public static OleDbDataReader reader1;
		public static OleDbDataReader reader2;
		public static OleDbDataReader reader3;
		public static OleDbDataAdapter adpt1;
		public static OleDbDataAdapter adpt2;
		public static OleDbDataAdapter adpt4;
		public static OleDbDataAdapter adpt4hoan;

		public static bool open4lpg()
		{
			try
			{
				// If Open throws, cn4lpg still holds the new unopened connection, cmd1 and cmd2
				// keep their previous values, and the caller sees only false.
				cn4lpg = new OleDbConnection(Form1.cnStr);
				cn4lpg.Open();
				cmd1 = cn4lpg.CreateCommand();
				cmd2 = cn4lpg.CreateCommand();
				return true;

			}catch{
				return false;
			}
		}

		public static bool open4lpg2()
		{
			try
			{
				cn4lpg2 = new OleDbConnection(Form1.cnStr2);
				cn4lpg2.Open();
				cmd1 = cn4lpg2.CreateCommand();
				cmd2 = cn4lpg2.CreateCommand();
				return true;
			}catch{
				return false;
			}
		}

		public static bool open4lpg4()
		{
			try
			{
				cn4lpg4 = new OleDbConnection(Form1.cnStr4);
				cn4lpg4.Open();
				cmd1 = cn4lpg4.CreateCommand();
				cmd2 = cn4lpg4.CreateCommand();
				return true;
			}catch{
				return false;
			}
		}
		
		
		public static bool open4MySql()
		{
			try
			{
				// open4MySqlHoan uses the same connection string, so the two methods give
				// independent connections to the same server. Creating the command first works
				// because a command does not need an open connection.
				cn4MySql = new MySqlConnection(Form1.cnStr4MySql);
				cmd4MySql = cn4MySql.CreateCommand();
				cn4MySql.Open();
				return true;
			}catch{
				return false;
			}
		}

		public static bool open4MySqlHoan()
		{
			try
			{
				cn4MySqlHoan = new MySqlConnection(Form1.cnStr4MySql);
				cmd4MySqlHoan = cn4MySqlHoan.CreateCommand();
				cn4MySqlHoan.Open();
				return true;
			}catch{
				return false;
			}
		}

		public static bool open4hoan()
		{
			try
			{
				cn4hoan = new OleDbConnection(Form1.cnStr4hoan);
				cmd3 = cn4hoan.CreateCommand();
				cn4hoan.Open();
				return true;
			}catch{
				return false;
			}
		}

		public static void close4lpg2()
		{
			// Disposes whatever cmd1 and cmd2 hold now, which are the commands of the lpg
			// connection opened most recently.
			cmd1.Dispose();
			cmd2.Dispose();
			cn4lpg2.Close();
			cn4lpg2.Dispose();
		}

		public static void close4lpg4()
		{
			cmd1.Dispose();
			cmd2.Dispose();
			cn4lpg4.Close();
			cn4lpg4.Dispose();
		}

		public static void close4MySql()
		{
			cmd4MySql.Dispose();
			cn4MySql.Close();
			cn4MySql.Dispose();
		}

		public static void close4MySqlHoan()
		{
			cmd4MySqlHoan.Dispose();
			cn4MySqlHoan.Close();
			cn4MySqlHoan.Dispose();
		}
		
		public static void close4hoan()
		{
			cmd3.Dispose();
			cn4hoan.Close();
			cn4hoan.Dispose();
		}


		public static void createAdapter(string sql)
		{
			// cn4lpg must already be set by open4lpg. The adapter keeps that connection, and Fill
			// opens and closes it itself if it is closed.
			adpt1 = new OleDbDataAdapter(sql, cn4lpg);
		}


		public static void createAdapter2(string sql)
		{
			adpt2 = new OleDbDataAdapter(sql, cn4lpg2);
		}

		public static void createAdapter4(string sql)
		{
			adpt4 = new OleDbDataAdapter(sql, cn4lpg4);
		}

		public static void createAdapter4hoan(string sql)
		{
			adpt4hoan = new OleDbDataAdapter(sql, cn4hoan);
		}
		
		

		public  static string dbdate(string dt)
		{		
			// Wraps the text in # delimiters, the form Jet/Access SQL uses for date literals; for
			// example, abc becomes #abc#.
			return "#" + dt + "#";
		}


		public static string rmSharp(string dt) 
		{
			// Removes every #, so rmSharp(dbdate(x)) gives back x when x has no # of its own.
			return dt.Replace("#", "");
		}
		
		
		/// <summary>
		/// The builder registers itself with the adapter, so the adapter can generate insert,
		/// update and delete commands from its select command.
		/// </summary>
		public static void cmbldr(OleDbDataAdapter adpt)
		{
			// The builder is not stored. adpt must have its select command set before an Update
			// relies on the generated commands.
			new OleDbCommandBuilder(adpt);
		}
	}
}
