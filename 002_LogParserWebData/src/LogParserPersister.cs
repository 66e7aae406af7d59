/*
 * Builds a database connection from a named configuration entry, using that entry's provider to
 * create it and its connection string to configure it.
 */
using System.Data.Common;
using System.Configuration;

namespace LogParserWeb.Data
{
  public class LogParserPersister
  {
    private DbConnection connection;

    public LogParserPersister()
    {
    }
    /// <summary>
    /// The connection is created and configured but not opened, while the parameterless constructor
    /// leaves it null.
    /// </summary>
    public LogParserPersister(string connStringName)
    {
      // Assumes that connectionString is a valid connection string in your configuration file
      string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings[connStringName].ConnectionString;
      string providerName = System.Configuration.ConfigurationManager.ConnectionStrings[connStringName].ProviderName;

      DbProviderFactory factory = DbProviderFactories.GetFactory(providerName);

      this.connection = factory.CreateConnection();
      // If the connectionString is not found, an exception will be thrown here.
      this.connection.ConnectionString = connectionString;
    }

  }
}
