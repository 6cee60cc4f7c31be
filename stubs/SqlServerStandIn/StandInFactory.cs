// Stand-in for Microsoft SQL Server: the ADO.NET provider factory that web.config registers under
// the invariant name "SqlServerStandIn". It runs the page's SQL on SQLite through Mono.Data.Sqlite.
using System.Data.Common;

namespace SqlServerStandIn
{
	public sealed class StandInFactory : DbProviderFactory
	{
		public static readonly StandInFactory Instance = new StandInFactory();

		public override DbConnection CreateConnection()
		{
			return new StandInConnection();
		}

		public override DbCommand CreateCommand()
		{
			return new StandInCommand();
		}

		public override DbParameter CreateParameter()
		{
			return new StandInParameter();
		}

		public override DbDataAdapter CreateDataAdapter()
		{
			return new StandInDataAdapter();
		}
	}

	/// <summary>
	/// Fills a DataSet through the stand-in's command; the base class does all the work.
	/// </summary>
	public sealed class StandInDataAdapter : DbDataAdapter
	{
	}
}
