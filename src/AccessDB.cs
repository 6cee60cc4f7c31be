using System.Configuration;

/// <summary>
/// Gives the page its DBManager on the connection string that web.config names "MassReport".
/// </summary>
public class AccessDB
{
	public readonly DBManager dbManager;

	public AccessDB()
	{
		ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["MassReport"];
		dbManager = new DBManager(settings.ProviderName, settings.ConnectionString);
	}
}
