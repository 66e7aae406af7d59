/*
 * Checks the eventlog grid action against the database. It seeds six rows across three logs, runs
 * the action through ActionFactory with request parameters and reads the JSON that comes back. The
 * cases cover case-insensitive action and source names, paging and sorting, filters that are
 * ignored or don't match, a quote in a filter value, and a row the parser rejects.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using LogParserWeb.Core.Actions;
using LogParserWeb.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LogParserWeb.Tests
{
    public class EventLogActionTests
    {
        /// <summary>
        /// Each row's times are this value plus its record number in minutes, so record 3 gives
        /// 03:07:05.
        /// </summary>
        private static readonly DateTime Time = new DateTime(2026, 1, 2, 3, 4, 5);

        private static void AddRow(LogParserDS ds, string log, long record, long eventID, string source)
        {
            // Values follow the LogParserDS column order, with RowNumber and ProfileID_FK null.
            ds.EventLog.Rows.Add(null, log, record, Time.AddMinutes(record), Time.AddMinutes(record), eventID, 4L,
                                 "Information", 0L, "None", source, "a|b", "host", "", "message " + record, "01FF", null);
        }

        private static JObject Execute(string action, NameValueCollection reqParams)
        {
            // Create gives null for an unknown name; Execute returns JSON text, parsed here.
            return JObject.Parse(ActionFactory.Create(action).Execute(reqParams));
        }

        [Fact]
        public void EventLogActionAnswersFilteredSortedPages()
        {
            TestStore.ResetDatabase();
            LogParserDS ds = new LogParserDS();
            AddRow(ds, "Alpha", 1, 100, "Disk");
            AddRow(ds, "Alpha", 2, 200, "Disk");
            AddRow(ds, "Alpha", 3, 100, "Net");
            AddRow(ds, "Beta", 4, 100, "Disk");
            AddRow(ds, "Gamma", 5, 100, "Disk");
            AddRow(ds, "Gamma", 6, 100, "Disk");
            // Row index 5 is Gamma's record 6. Its missing time makes ParseEventLogRow return
            // null.
            ds.EventLog.Rows[5]["TimeGenerated"] = DBNull.Value;
            new DBEventLog("LogParserWeb").SaveEvents(ds);

            // Alpha has three rows, so "Select" and a non-numeric eventID narrow nothing. With two
            // rows per page that makes 2 pages, and page 2 of the ascending RecordNumber sort
            // holds only record 3. The padded, capitalised action name still resolves.
            JObject grid = Execute(" EventLog ", new NameValueCollection {
                { "source", "alpha" }, { "page", "2" }, { "rows", "2" }, { "sidx", "RecordNumber" }, { "sord", "asc" },
                { "eventType", "Select" }, { "eventID", "1 or 1=1" } });
            Assert.Equal("3", (string)grid["records"]);
            Assert.Equal("2", (string)grid["total"]);
            Assert.Equal("2", (string)grid["page"]);
            Assert.Equal(new[] { "Alpha", "3", "2026-01-02 03:07:05", "2026-01-02 03:07:05", "100", "4", "Information",
                                 "0", "None", "Net", "a|b", "host", "", "message 3", "01FF" },
                         grid["rows"].Single()["cell"].ToObject<string[]>());

            // Only record 1 fits: record 2 has ID 200 and record 3 is Net. So "DISK" matches
            // "Disk" case-insensitively.
            grid = Execute("eventlog", new NameValueCollection {
                { "source", "Alpha" }, { "eventID", "100" }, { "sourceName", "DISK" } });
            Assert.Equal("1", (string)grid["records"]);
            Assert.Equal("1", (string)grid["rows"].Single()["cell"][1]);

            // A value with a quote gives zero matches rather than an error.
            grid = Execute("eventlog", new NameValueCollection { { "source", "Alpha" }, { "sourceName", "O'Brien" } });
            Assert.Equal("0", (string)grid["records"]);

            // A row that the parser can't read is counted but left out of the page.
            grid = Execute("eventlog", new NameValueCollection { { "source", "Gamma" } });
            Assert.Equal("2", (string)grid["records"]);
            Assert.Equal("5", (string)grid["rows"].Single()["cell"][1]);

            Assert.Null(ActionFactory.Create("nosuchaction"));
        }
    }
}
