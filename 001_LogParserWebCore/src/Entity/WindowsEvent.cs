/*
 * Holds one stored Windows event as typed fields and turns it into the row of string cells that
 * the grid shows. The parser fills it from a stored row. ToCollection gives fifteen strings, which
 * the action tests expect as a grid row's cell array.
 */
using System;
using System.Collections.Generic;

namespace LogParserWeb.Core.Entity
{
    /// <summary>
    /// One Windows event, as stored in the EventLog table.
    /// </summary>
    public class WindowsEvent
    {
        public string EventLog { get; set; }
        public long RecordNumber { get; set; }
        public DateTime TimeGenerated { get; set; }
        public DateTime TimeWritten { get; set; }
        /// <summary>
        /// Holds only the low 16 bits of the entry's InstanceId, because that is all RefreshEvents
        /// stores.
        /// </summary>
        public long EventID { get; set; }
        public long EventType { get; set; }
        public string EventTypeName { get; set; }
        public long EventCategory { get; set; }
        public string EventCategoryName { get; set; }
        public string SourceName { get; set; }
        /// <summary>
        /// The entry's replacement strings, joined with "|".
        /// </summary>
        public string Strings { get; set; }
        public string ComputerName { get; set; }
        /// <summary>
        /// Filled from the entry's UserName.
        /// </summary>
        public string SID { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Uppercase hex without dashes; the bytes {1, 255} give "01FF".
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// The grid's cells, in the order of the grid page's columns.
        /// </summary>
        public List<string> ToCollection()
        {
            // Cells are read by position: index 1 is RecordNumber and 13 is Message. Times use a
            // fixed 24-hour pattern, so record 3 in the action test shows as 2026-01-02 03:07:05.
            return new List<string>
            {
                EventLog,
                RecordNumber.ToString(),
                TimeGenerated.ToString("yyyy-MM-dd HH:mm:ss"),
                TimeWritten.ToString("yyyy-MM-dd HH:mm:ss"),
                EventID.ToString(),
                EventType.ToString(),
                EventTypeName,
                EventCategory.ToString(),
                EventCategoryName,
                SourceName,
                Strings,
                ComputerName,
                SID,
                Message,
                Data
            };
        }
    }
}
