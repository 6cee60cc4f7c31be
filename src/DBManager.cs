using System;
using System.Data;
using System.Data.Common;

/// <summary>
/// Runs the page's queries and stored procedures on one connection, through the ADO.NET provider
/// that the connection string names (System.Data.SqlClient, or the stand-in). The parameters that
/// CreateParameters and AddParameters set up go with every call until the next CreateParameters,
/// and the page reads the output ones back from Parameters.
/// </summary>
public class DBManager
{
	private readonly DbProviderFactory factory;

	private readonly IDbConnection connection;

	private IDbCommand command;

	public DBManager(string providerName, string connectionString)
	{
		factory = DbProviderFactories.GetFactory(providerName);
		connection = factory.CreateConnection();
		connection.ConnectionString = connectionString;
	}

	public IDataReader DataReader { get; private set; }

	public IDbDataParameter[] Parameters { get; private set; }

	/// <summary>
	/// Closes the reader of the last call, if it is still open, and opens the connection where it
	/// is closed.
	/// </summary>
	public void Open()
	{
		CloseReader();
		if (connection.State != ConnectionState.Open)
		{
			connection.Open();
		}
	}

	public void Close()
	{
		CloseReader();
		connection.Close();
	}

	public void CreateParameters(int count)
	{
		Parameters = new IDbDataParameter[count];
	}

	/// <summary>
	/// Sets parameter number index; direction is "Input" or "Output".
	/// </summary>
	public void AddParameters(int index, string name, object value, string direction, int size)
	{
		IDbDataParameter parameter = factory.CreateParameter();
		parameter.ParameterName = name;
		parameter.Value = value;
		parameter.Direction = (ParameterDirection)Enum.Parse(typeof(ParameterDirection), direction);
		parameter.Size = size;
		Parameters[index] = parameter;
	}

	public IDataReader ExecuteReader(CommandType commandType, string commandText)
	{
		DataReader = PrepareCommand(commandType, commandText).ExecuteReader();
		return DataReader;
	}

	public DataSet ExecuteDataSet(CommandType commandType, string commandText)
	{
		DbDataAdapter adapter = factory.CreateDataAdapter();
		adapter.SelectCommand = (DbCommand)PrepareCommand(commandType, commandText);
		DataSet dataSet = new DataSet();
		adapter.Fill(dataSet);
		return dataSet;
	}

	public object ExecuteScalar(CommandType commandType, string commandText)
	{
		return PrepareCommand(commandType, commandText).ExecuteScalar();
	}

	public int ExecuteNonQuery(CommandType commandType, string commandText)
	{
		return PrepareCommand(commandType, commandText).ExecuteNonQuery();
	}

	private IDbCommand PrepareCommand(CommandType commandType, string commandText)
	{
		// A parameter belongs to one command at a time, so the last command lets go of them.
		if (command != null)
		{
			command.Parameters.Clear();
		}
		command = connection.CreateCommand();
		command.CommandType = commandType;
		command.CommandText = commandText;
		if (Parameters != null)
		{
			foreach (IDbDataParameter parameter in Parameters)
			{
				command.Parameters.Add(parameter);
			}
		}
		return command;
	}

	private void CloseReader()
	{
		if (DataReader != null && !DataReader.IsClosed)
		{
			DataReader.Close();
		}
	}
}
