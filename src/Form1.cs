/*
 * Copies one whole table from a chosen Access source into the MySQL table of the same name.
 * convert first reads every row into a DataTable through the DbFunc adapter for that source, then
 * closes that source. Next it empties the MySQL table and inserts each row with parameters. The
 * hoan source uses its own MySQL open, command and close members, and the other three share one
 * set. DbFunc keeps connections, adapters and commands as shared static members, so each
 * createAdapter call must follow its open call. convert returns the rows copied, or -1 when a
 * connection cannot be opened.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

namespace mdb2MySql
{
	class Form1 : Form
	{
		/// <summary>
		/// The tests reassign these at run time, so they stay as static fields that can be written.
		/// </summary>
		public static string cnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=lpg.mdb";
		public static string cnStr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=lpg2.mdb";
		public static string cnStr4 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=lpg4.mdb";
		public static string cnStr4hoan = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=hoan.mdb";
		public static string cnStr4MySql = "server=localhost;database=mdb2mysql;user=mdb2mysql;password=mdb2mysql";

		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}

		public Form1()
		{
			Text = "mdb2MySql";
			ComboBox src = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 10, Top = 10 };
			src.Items.AddRange(new object[] { "lpg", "lpg2", "lpg4", "hoan" });
			src.SelectedIndex = 0;
			TextBox table = new TextBox { Left = 10, Top = 40 };
			Button btn = new Button { Text = "Convert", Left = 10, Top = 70 };
			btn.Click += (s, e) =>
			{
				try
				{
					int n = convert((string)src.SelectedItem, table.Text);
					// A negative count means a connection failed. Other failures, such as a
					// missing table, come through as exceptions.
					MessageBox.Show(n < 0 ? "Could not connect" : n + " rows copied");
				}catch(Exception ex){
					MessageBox.Show(ex.Message);
				}
			};
			Controls.AddRange(new Control[] { src, table, btn });
		}

		public static int convert(string src, string table)
		{
			string sql = "SELECT * FROM " + table;
			OleDbDataAdapter adpt = null;
			// Each case sets adpt and close only when its open succeeds. An unknown source or a
			// failed open leaves adpt null, which gives -1.
			Action close = () => { };
			switch (src)
			{
				case "lpg": if (DbFunc.open4lpg()) { DbFunc.createAdapter(sql); adpt = DbFunc.adpt1; close = DbFunc.cn4lpg.Close; } break;
				case "lpg2": if (DbFunc.open4lpg2()) { DbFunc.createAdapter2(sql); adpt = DbFunc.adpt2; close = DbFunc.close4lpg2; } break;
				case "lpg4": if (DbFunc.open4lpg4()) { DbFunc.createAdapter4(sql); adpt = DbFunc.adpt4; close = DbFunc.close4lpg4; } break;
				case "hoan": if (DbFunc.open4hoan()) { DbFunc.createAdapter4hoan(sql); adpt = DbFunc.adpt4hoan; close = DbFunc.close4hoan; } break;
			}
			if (adpt == null) return -1;
			DataTable dt = new DataTable();
			// The source is closed even when Fill throws. Nothing has been written to MySQL at
			// that point.
			try { adpt.Fill(dt); } finally { close(); }

			bool hoan = src == "hoan";
			if (!(hoan ? DbFunc.open4MySqlHoan() : DbFunc.open4MySql())) return -1;
			var cmd = hoan ? DbFunc.cmd4MySqlHoan : DbFunc.cmd4MySql;
			try
			{
				// The table is emptied first, so running convert again replaces the rows instead
				// of adding them twice.
				cmd.CommandText = "DELETE FROM " + table;
				cmd.ExecuteNonQuery();
				var cols = dt.Columns.Cast<DataColumn>();
				// For columns id, d and s this builds INSERT INTO t (`id`,`d`,`s`) VALUES
				// (@p0,@p1,@p2).
				cmd.CommandText = "INSERT INTO " + table + " (`" + string.Join("`,`", cols.Select(c => c.ColumnName))
					+ "`) VALUES (" + string.Join(",", cols.Select(c => "@p" + c.Ordinal)) + ")";
				foreach (DataRow r in dt.Rows)
				{
					// The command is reused for every row, so the parameters from the previous row
					// are cleared before new ones are added under the same names.
					cmd.Parameters.Clear();
					foreach (DataColumn c in dt.Columns) cmd.Parameters.AddWithValue("@p" + c.Ordinal, r[c]);
					cmd.ExecuteNonQuery();
				}
				return dt.Rows.Count;
			}finally{
				if (hoan) DbFunc.close4MySqlHoan(); else DbFunc.close4MySql();
			}
		}
	}
}
