/*
 * Copies entries of a Windows event log on this machine into the EventLog table through
 * DBEventLog, and maps stored rows back to WindowsEvent objects. RefreshEvents works
 * incrementally. It asks the table for the highest RecordNumber already stored for the log,
 * gathers only entries with a larger Index into one LogParserDS, and saves them in one call.
 * ParseEventLogRow is the reverse step: it turns one typed row into an entity, or into null when a
 * value can't be converted.
 */
using System;
using System.Diagnostics;
using LogParserWeb.Core.Entity;
using LogParserWeb.Data;

namespace LogParserWeb.Core.Parsers
{
    /// <summary>
    /// Copies a Windows event log into the EventLog table and reads its rows back as events.
    /// </summary>
    public class EventLog
    {
        /// <summary>
        /// Stores the entries of the named log that are newer than the latest one already stored;
        /// a log that doesn't exist adds nothing.
        /// </summary>
        public void RefreshEvents(string source)
        {
            if (!System.Diagnostics.EventLog.Exists(source)) return;

            DBEventLog db = new DBEventLog("LogParserWeb");
            // The log name is compared case-insensitively, and its single quotes are doubled, so a
            // name containing a quote stays inside the SQL string literal.
            object latest = db.GetLatestEvent("RecordNumber",
                                              "lower(EventLog) = lower('" + source.Replace("'", "''") + "')");
            // When nothing is stored yet for this log, the result is null or DBNull and becomes 0,
            // so every entry counts as new.
            long latestRecord = latest == null || latest == DBNull.Value ? 0 : Convert.ToInt64(latest);

            LogParserDS ds = new LogParserDS();
            using (System.Diagnostics.EventLog log = new System.Diagnostics.EventLog(source))
            {
                foreach (EventLogEntry entry in log.Entries)
                {
                    // The entry's Index is stored as RecordNumber, so entries at or below the
                    // stored maximum are skipped, and a second call in a row adds nothing.
                    if (entry.Index <= latestRecord) continue;

                    // Values follow the LogParserDS column order, with RowNumber and ProfileID_FK
                    // left null. Masking keeps the low 16 bits of InstanceId, so 1001 stays 1001.
                    // The cast stores the numeric EntryType: Error is 1 and Information is 4.
                    ds.EventLog.Rows.Add(null, source, entry.Index, entry.TimeGenerated, entry.TimeWritten,
                                         entry.InstanceId & 0xFFFF, (long)entry.EntryType, entry.EntryType.ToString(),
                                         entry.CategoryNumber, entry.Category, entry.Source,
                                         string.Join("|", entry.ReplacementStrings), entry.MachineName,
                                         entry.UserName, entry.Message,
                                         BitConverter.ToString(entry.Data ?? new byte[0]).Replace("-", ""), null);
                }
            }
            // All gathered rows go to the store in one call; the parser test shows that a failing
            // save keeps none of them.
            db.SaveEvents(ds);
        }

        /// <summary>
        /// Reads one stored row; a row with a missing number or time gives null.
        /// </summary>
        public WindowsEvent ParseEventLogRow(LogParserDS.EventLogRow row)
        {
            // Convert.ToInt64 and Convert.ToDateTime throw InvalidCastException on DBNull, which
            // turns the whole row into null. Convert.ToString turns DBNull into an empty string,
            // so missing text never fails. Other exceptions are not caught.
            try
            {
                return new WindowsEvent
                {
                    EventLog = Convert.ToString(row["EventLog"]),
                    RecordNumber = Convert.ToInt64(row["RecordNumber"]),
                    TimeGenerated = Convert.ToDateTime(row["TimeGenerated"]),
                    TimeWritten = Convert.ToDateTime(row["TimeWritten"]),
                    EventID = Convert.ToInt64(row["EventID"]),
                    EventType = Convert.ToInt64(row["EventType"]),
                    EventTypeName = Convert.ToString(row["EventTypeName"]),
                    EventCategory = Convert.ToInt64(row["EventCategory"]),
                    EventCategoryName = Convert.ToString(row["EventCategoryName"]),
                    SourceName = Convert.ToString(row["SourceName"]),
                    Strings = Convert.ToString(row["Strings"]),
                    ComputerName = Convert.ToString(row["ComputerName"]),
                    SID = Convert.ToString(row["SID"]),
                    Message = Convert.ToString(row["Message"]),
                    Data = Convert.ToString(row["Data"])
                };
            }
            catch (InvalidCastException)
            {
                return null;
            }
        }
    }
}
