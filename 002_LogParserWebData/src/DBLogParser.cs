/*
 * Base for the data classes. It reads a named connection string entry from the application
 * configuration and builds the provider factory that derived classes use to create connections,
 * commands and parameters.
 */
using System.Data.Common;
using System.Configuration;

namespace LogParserWeb.Data
{
  public abstract class DBLogParser
  {
    /// <summary>
    /// Holds the connection string text itself, which derived classes assign directly to each new
    /// connection.
    /// </summary>
    public string ConnectionStringName { get; set; }
    public string ProviderName { get; set; }

    protected DbProviderFactory factory;
    
    public DBLogParser()
    {
      InitDataBase(null);
    }
    public DBLogParser(string connStringName)
    {
      InitDataBase(connStringName);
    }


    private void InitDataBase(string connStringName)
    {
      // A null or empty name falls back to the LogParserWeb entry.
      if (string.IsNullOrEmpty(connStringName))
      {
        connStringName = "LogParserWeb";
      }

      // Assumes that connectionString is a valid connection string in your configuration file
      this.ConnectionStringName = System.Configuration.ConfigurationManager.ConnectionStrings[connStringName].ConnectionString;
      this.ProviderName = System.Configuration.ConfigurationManager.ConnectionStrings[connStringName].ProviderName;

      factory = DbProviderFactories.GetFactory(this.ProviderName);
    }
  }
}
