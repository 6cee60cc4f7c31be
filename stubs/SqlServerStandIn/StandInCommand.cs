// Stand-in for Microsoft SQL Server: a command that runs text as given and a stored procedure from
// App_Data/procedures/<name>.sql, binding the parameters by name. Output parameters take the first
// row's column of the same name (without the @), which is how the procedures return them.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	/// <summary>
	/// Stored but never applied to the SQLite command, and it starts at 0, whereas SqlCommand
	/// starts at 30 seconds.
	/// </summary>
	public sealed class StandInCommand : DbCommand
	{
		private readonly StandInParameterCollection parameters = new StandInParameterCollection();

		public override string CommandText { get; set; }

		public override int CommandTimeout { get; set; }

		public override CommandType CommandType { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		public override bool DesignTimeVisible { get; set; }

		protected override DbConnection DbConnection { get; set; }

		protected override DbTransaction DbTransaction { get; set; }

		protected override DbParameterCollection DbParameterCollection
		{
			get { return parameters; }
		}

		/// <summary>
		/// Does nothing here, whereas SqlCommand.Cancel tries to stop a command that is running.
		/// </summary>
		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new StandInParameter();
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ToSqlite().ExecuteReader(behavior);
		}

		public override object ExecuteScalar()
		{
			using (DbDataReader reader = ExecuteReader())
			{
				return reader.Read() ? reader.GetValue(0) : null;
			}
		}

		public override int ExecuteNonQuery()
		{
			if (CommandType != CommandType.StoredProcedure)
			{
				return ToSqlite().ExecuteNonQuery();
			}
			using (DbDataReader reader = ExecuteReader())
			{
				if (reader.Read())
				{
					for (int i = 0; i < reader.FieldCount; i++)
					{
						int index = parameters.IndexOf("@" + reader.GetName(i));
						if (index >= 0 && parameters[index].Direction != ParameterDirection.Input)
						{
							parameters[index].Value = reader.GetValue(i);
						}
					}
				}
				return reader.RecordsAffected;
			}
		}

		private SqliteCommand ToSqlite()
		{
			string sql = CommandText;
			if (CommandType == CommandType.StoredProcedure)
			{
				string appData = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
				sql = File.ReadAllText(Path.Combine(appData, "procedures", CommandText + ".sql"));
			}
			SqliteCommand command = new SqliteCommand(sql, ((StandInConnection)Connection).Inner);
			foreach (DbParameter parameter in parameters)
			{
				// Output parameters are never sent, so a procedure cannot read their starting
				// values, which SQL Server would pass in.
				if (parameter.Direction != ParameterDirection.Output)
				{
					command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value));
				}
			}
			return command;
		}
	}
}
