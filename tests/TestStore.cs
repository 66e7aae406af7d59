using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LogParserWeb.Tests
{
    /// <summary>
    /// The tests' database, emptied for each test, and Mono's local event log store.
    /// </summary>
    static class TestStore
    {
        public static void ResetDatabase()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["LogParserWeb"];
            using (DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection())
            {
                connection.ConnectionString = settings.ConnectionString;
                connection.Open();
                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "DROP TABLE IF EXISTS EventLog; "
                        + File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// A log name that no earlier run used, in the store that MONO_EVENTLOG_TYPE names (a
        /// temporary one when it is unset).
        /// </summary>
        public static string NewLog()
        {
            if (Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE") == null)
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE",
                    "local:" + Path.Combine(Path.GetTempPath(), "LogParserWebTests"));
            }
            return "Test" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
