// Stand-in for Microsoft SQL Server's sqlcmd: runs scripts on a SQLite database file with the
// stand-in's functions and collation in place.
//   mono sqlcmd.exe -d <database file> -i <script> [-i <script> ...]
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	public static class Sqlcmd
	{
		public static int Main(string[] args)
		{
			string database = null;
			List<string> scripts = new List<string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "-d")
				{
					database = args[i + 1];
				}
				else if (args[i] == "-i")
				{
					scripts.Add(args[i + 1]);
				}
			}
			if (database == null || scripts.Count == 0 || args.Length % 2 != 0)
			{
				Console.Error.WriteLine("usage: sqlcmd -d <database file> -i <script> [-i <script> ...]");
				return 1;
			}
			try
			{
				StandInConnection connection = new StandInConnection { ConnectionString = "Data Source=" + database };
				connection.Open();
				foreach (string script in scripts)
				{
					new SqliteCommand(File.ReadAllText(script), connection.Inner).ExecuteNonQuery();
				}
				connection.Close();
				return 0;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("sqlcmd: " + e.Message);
				return 1;
			}
		}
	}
}
