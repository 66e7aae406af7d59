/*
 * Reads and writes rows of the EventLog table through the provider factory and connection string
 * set up by the base class. Each query method opens its own connection, builds SQL text with an
 * optional filter, runs it, and returns a scalar, a list or a filled LogParserDS. SaveEvents
 * inserts every row of a LogParserDS inside one transaction. All methods share the static
 * DB_LAST_ERROR pair, which is reset when an attempt starts and set on failure before the
 * exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data;
using System.Data.Common;

namespace LogParserWeb.Data
{
	public class DBEventLog : DBLogParser
	{
    #region "Properties"
    /// <summary>
    /// Static, so one pair is shared by every instance and thread. It holds 0 after a successful
    /// call, and 1 plus the full exception text after the most recent failed one.
    /// </summary>
    public static int DB_LAST_ERROR = 0;
    public static string DB_LAST_ERROR_MESSAGE = string.Empty;
    #endregion

    #region "Constructors"
    public DBEventLog() : base()
    {

    }
    public DBEventLog(string connStringName) : base(connStringName)
    {
    }
    #endregion


    #region "Functions"

    #region "GetLatestEvent"
    /// <summary>
    /// Returns the maximum of col over the filtered rows as the raw scalar. When no row matches,
    /// the provider returns DBNull.Value rather than null.
    /// </summary>
    public object GetLatestEvent(string col, string whereClause)
    {
      object reccNo = null;

      using (DbConnection connection = factory.CreateConnection())
      {
        // If the connectionString is not found, an exception will be thrown here.
        connection.ConnectionString = this.ConnectionStringName;
        connection.Open();

        using (DbCommand cmd = connection.CreateCommand())
        {
          try
          {
            // A null or empty column name falls back to RecordNumber, so GetLatestEvent(null,
            // null) yields the highest RecordNumber in the table.
            if (string.IsNullOrEmpty(col)) col = "RecordNumber";

            DB_LAST_ERROR = 0;
            DB_LAST_ERROR_MESSAGE = string.Empty;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("Select MAX("+col+") maxdata FROM EventLog ");

            if (!string.IsNullOrEmpty(whereClause))
            {
              // The filter may be given with or without its leading keyword, which is checked
              // case-insensitively. "EventID = 7" becomes "... FROM EventLog  Where EventID = 7",
              // while "WHERE EventID = 7" is appended unchanged.
              if (!whereClause.ToLower().StartsWith("where"))
              {
                sbSql.Append(" Where ");
              }
              sbSql.Append(whereClause);
            }

            cmd.CommandText = sbSql.ToString();

            cmd.CommandType = CommandType.Text;
            
            reccNo = cmd.ExecuteScalar();
          }
          catch (Exception ex)
          {
            reccNo = null;
            DB_LAST_ERROR = 1;
            DB_LAST_ERROR_MESSAGE = ex.ToString();
            throw;
          }
        }
      }

      return reccNo;
    }
    #endregion

    #region "GetCount"
    /// <summary>
    /// Counts the rows that match the optional filter, which follows the same keyword rule as
    /// GetLatestEvent.
    /// </summary>
    public int GetCount(string whereClause)
    {
      int reccCount = 0;

      using (DbConnection connection = factory.CreateConnection())
      {
        // If the connectionString is not found, an exception will be thrown here.
        connection.ConnectionString = this.ConnectionStringName;
        connection.Open();

        using (DbCommand cmd = connection.CreateCommand())
        {
          try
          {
            DB_LAST_ERROR = 0;
            DB_LAST_ERROR_MESSAGE = string.Empty;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("Select COUNT(1) cnt FROM EventLog ");

            if (!string.IsNullOrEmpty(whereClause))
            {
              if (!whereClause.ToLower().StartsWith("where"))
              {
                sbSql.Append(" Where ");
              }
              sbSql.Append(whereClause);
            }

            cmd.CommandText = sbSql.ToString();

            cmd.CommandType = CommandType.Text;

            object objCnt = cmd.ExecuteScalar();
            // COUNT with no grouping always returns exactly one row, so the scalar converts
            // directly to an int, and 0 means no row matched.
            reccCount = Convert.ToInt32(objCnt);
          }
          catch (Exception ex)
          {
            reccCount = -1;
            DB_LAST_ERROR = 1;
            DB_LAST_ERROR_MESSAGE = ex.ToString();
            throw;
          }
        }
      }

      return reccCount;
    }
    #endregion

    #region "GetColumnUniqueValues"

    /// <summary>
    /// Returns each distinct value of the given column as a string, in the order the reader
    /// delivers them. An empty list means no row matched.
    /// </summary>
    public List<string> GetColumnUniqueValues(string column, string whereClause)
    {
      List<string> values = new List<string>();

        using (DbConnection connection = factory.CreateConnection())
        {
            // If the connectionString is not found, an exception will be thrown here.
            connection.ConnectionString = this.ConnectionStringName;
            connection.Open();

            using (DbCommand cmd = connection.CreateCommand())
            {
                try
                {
                    DB_LAST_ERROR = 0;
                    DB_LAST_ERROR_MESSAGE = string.Empty;
                    StringBuilder sbSql = new StringBuilder();
                    sbSql.Append(string.Format("Select DISTINCT {0} uniq FROM EventLog ", column));

                    if (!string.IsNullOrEmpty(whereClause))
                    {
                        if (!whereClause.ToLower().StartsWith("where"))
                        {
                            sbSql.Append(" Where ");
                        }
                        sbSql.Append(whereClause);
                    }

                    cmd.CommandText = sbSql.ToString();

                    cmd.CommandType = CommandType.Text;

                    DbDataReader dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // Convert.ToString turns a database NULL into an empty string, so a
                            // NULL value and an empty text value look the same in the list.
                            values.Add(Convert.ToString(dr.GetValue(0)));
                        }
                    }
                }
                catch (Exception ex)
                {
                    DB_LAST_ERROR = 1;
                    DB_LAST_ERROR_MESSAGE = ex.ToString();
                    throw;
                }

            }
        }

        return values;
    }

    #endregion

    #region "GetEvents"

    /// <summary>
    /// Loads the whole filtered result through GetEvents(whereClause), then keeps only the rows at
    /// 1-based positions startRow through endRow, both inclusive.
    /// </summary>
    public List<DataRow> GetEvents(string whereClause, int startRow, int endRow)
    {
      List<DataRow> tableRows = new List<DataRow>();

      LogParserDS myData = GetEvents(whereClause);
      // cnt is the 1-based position of the current row. With startRow 11 and endRow 20, rows 11 to
      // 20 are kept and the loop stops at row 21. If startRow is greater than endRow, or the
      // result has fewer rows than startRow, the list comes back empty.
      int cnt = 1;
      int maxRows = myData.EventLog.Rows.Count;
      foreach (DataRow eventLog in myData.EventLog.Rows) {
        if (cnt >= startRow && cnt <= endRow) {
          tableRows.Add(eventLog);
        }

        if (cnt > endRow) {
          break;
        } else {
          cnt += 1;
        }
      }
      return tableRows;
    }

    /// <summary>
    /// Fills the EventLog table of a new LogParserDS with all filtered rows. With a null or empty
    /// filter, every row in the table is returned.
    /// </summary>
    public LogParserDS GetEvents(string whereClause)
    {
      LogParserDS myData = new LogParserDS();
      using (DbConnection connection = factory.CreateConnection())
      {
        // If the connectionString is not found, an exception will be thrown here.
        connection.ConnectionString = this.ConnectionStringName;
        connection.Open();

        using (DbCommand cmd = connection.CreateCommand())
        {
          try
          {
            DB_LAST_ERROR = 0;
            DB_LAST_ERROR_MESSAGE = string.Empty;
            StringBuilder sbSql = new StringBuilder();
            // Columns are selected by name so that Load can match them to the columns of the typed
            // EventLog table.
            sbSql.Append("Select RowNumber,EventLog,RecordNumber,TimeGenerated,TimeWritten,EventID,EventType, EventTypeName, EventCategory, EventCategoryName, SourceName ,Strings,ComputerName,SID,Message,Data, ProfileID_FK  FROM EventLog ");

            if (!string.IsNullOrEmpty(whereClause))
            {
              if (!whereClause.ToLower().StartsWith("where"))
              {
                sbSql.Append(" Where ");
              }
              sbSql.Append(whereClause);
            }

            cmd.CommandText = sbSql.ToString();

            cmd.CommandType = CommandType.Text;

            DbDataReader dr = cmd.ExecuteReader();
            //Dataset is populated here.
            myData.EventLog.Load(dr);
          }
          catch (Exception ex)
          {
            DB_LAST_ERROR = 1;
            DB_LAST_ERROR_MESSAGE = ex.ToString();
            throw;
          }
        }
      }

      return myData;
    }
    #endregion

    #region "SaveLogPaserData"
    /// <summary>
    /// Inserts every row of ds.EventLog into the EventLog table and returns the summed affected-row
    /// counts, for example 3 for three rows that each insert one record.
    /// </summary>
    public int SaveEvents(LogParserDS ds)
    {
      int effectedRows = 0;
      using (DbConnection connection = factory.CreateConnection())
      {
        // If the connectionString is not found, an exception will be thrown here.
        connection.ConnectionString = this.ConnectionStringName;
        connection.Open();

        // If any insert throws, the rethrow skips Commit and the transaction is disposed without
        // being committed, so none of the rows from this call are kept.
        using (DbTransaction myTransaction = connection.BeginTransaction())
        {
          // Get a new command object.
          using (DbCommand cmd = connection.CreateCommand())
          {
            cmd.Transaction = myTransaction;

            // Iterate through each event log row
            foreach (LogParserDS.EventLogRow dr in ds.EventLog.Rows)
            {
              //Try to save current row
              try
              {
                DB_LAST_ERROR = 0;
                DB_LAST_ERROR_MESSAGE = string.Empty;
                //Default T-SQL parameter syntax.
                string dsParam = @"@";

                // A single command object is reused for every row, so the previous row's
                // parameters are cleared before the new ones are added.
                cmd.Parameters.Clear();

                DataColumnCollection cols = ds.EventLog.Columns;
                List<string> colNames = new List<string>();
                List<string> colPlaceholders = new List<string>();
                foreach (DataColumn c in cols)
                {
                  colNames.Add(c.ColumnName);
                  // Every column of the DataSet table becomes an insert column, with a placeholder
                  // named @ plus the lowercased column name; TimeGenerated, for example, maps to
                  // @timegenerated. The database table therefore needs a matching column for each
                  // one.
                  colPlaceholders.Add(dsParam + c.ColumnName.ToLower());
                  //Create a new parameter
                  DbParameter myParam = factory.CreateParameter();

                  //Set the name of the new parameter
                  myParam.ParameterName = dsParam + c.ColumnName.ToLower();

                  // Values are read from the current row by column name, and a null field is
                  // passed as DBNull.Value.
                  myParam.Value = dr[c.ColumnName];

                  //Add parameter to the command
                  cmd.Parameters.Add(myParam);
                }


                StringBuilder sbInsertSql = new StringBuilder();

                // For columns EventID and Message this builds: INSERT INTO EventLog
                // (EventID,Message) VALUES (@eventid,@message).
                sbInsertSql.Append("INSERT INTO EventLog (" + string.Join(",", colNames.ToArray()) + ")");
                sbInsertSql.Append(" VALUES ");
                sbInsertSql.Append("(" + string.Join(",", colPlaceholders.ToArray()) + ")");
                cmd.CommandText = sbInsertSql.ToString();

                // Set the command type as text.
                cmd.CommandType = CommandType.Text;

                // Execut the command and check the result. 
                effectedRows += cmd.ExecuteNonQuery();
              }
              catch (Exception ex)
              {
                DB_LAST_ERROR = 1;
                DB_LAST_ERROR_MESSAGE = ex.ToString();
                throw;
              }
            }
          }

          //Commit Transaction
          myTransaction.Commit();
        }
      }

      return effectedRows;
    }
    #endregion

    #endregion
  }
}
