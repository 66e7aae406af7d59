/*
 * Defines the in-memory shape of the EventLog table: a DataSet with one typed table of seventeen
 * columns. Callers pass values to Rows.Add by position in exactly this column order.
 */
using System;
using System.Data;

namespace LogParserWeb.Data
{
  /// <summary>
  /// Typed DataSet for the EventLog table; its columns follow the order that DBEventLog.GetEvents
  /// selects, and SaveEvents inserts every one of them.
  /// </summary>
  public class LogParserDS : DataSet
  {
    #region "Properties"
    /// <summary>
    /// Set only by the constructor. It is the dataset's single table, which callers reach as
    /// ds.EventLog.
    /// </summary>
    public EventLogDataTable EventLog { get; private set; }
    #endregion

    #region "Constructors"
    public LogParserDS()
    {
      this.EventLog = new EventLogDataTable();
      // Registering the table makes it part of the dataset that SaveEvents and GetEvents pass
      // around.
      this.Tables.Add(this.EventLog);
    }
    #endregion

    #region "EventLogDataTable"
    public class EventLogDataTable : DataTable
    {
      public EventLogDataTable() : base("EventLog")
      {
        // RowNumber comes first and ProfileID_FK last. Callers pass null for both, and the parser
        // test shows a null RowNumber receiving a new number on save.
        Columns.Add("RowNumber", typeof(long));
        Columns.Add("EventLog", typeof(string));
        Columns.Add("RecordNumber", typeof(long));
        Columns.Add("TimeGenerated", typeof(DateTime));
        Columns.Add("TimeWritten", typeof(DateTime));
        Columns.Add("EventID", typeof(long));
        Columns.Add("EventType", typeof(long));
        Columns.Add("EventTypeName", typeof(string));
        Columns.Add("EventCategory", typeof(long));
        Columns.Add("EventCategoryName", typeof(string));
        Columns.Add("SourceName", typeof(string));
        Columns.Add("Strings", typeof(string));
        Columns.Add("ComputerName", typeof(string));
        Columns.Add("SID", typeof(string));
        Columns.Add("Message", typeof(string));
        Columns.Add("Data", typeof(string));
        Columns.Add("ProfileID_FK", typeof(long));
      }

      // DataTable.Load and NewRow create their rows here, so every row is an EventLogRow.
      protected override Type GetRowType()
      {
        return typeof(EventLogRow);
      }

      protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
      {
        // Rows.Add with a value array also builds its row here, so the positional adds in the
        // parser and the tests yield EventLogRow instances.
        return new EventLogRow(builder);
      }
    }
    #endregion

    #region "EventLogRow"
    public class EventLogRow : DataRow
    {
      /// <summary>
      /// The constructor is internal, so only the table can create these rows. Callers read columns
      /// through the name indexer.
      /// </summary>
      internal EventLogRow(DataRowBuilder builder) : base(builder)
      {
      }
    }
    #endregion
  }
}
