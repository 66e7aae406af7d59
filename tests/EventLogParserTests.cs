/*
 * Exercises RefreshEvents against a real Windows event log created for the test, then reads the
 * stored rows back through DBEventLog. It checks that repeated refreshes add each entry once and
 * that entry fields are stored in the expected form. It also checks that a missing log adds
 * nothing and that a failing save leaves the table unchanged.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using LogParserWeb.Data;
using Xunit;
using Parsers = LogParserWeb.Core.Parsers;

namespace LogParserWeb.Tests
{
    public class EventLogParserTests
    {
        [Fact]
        public void RefreshEventsStoresEachNewEntryOnce()
        {
            TestStore.ResetDatabase();
            string log = TestStore.NewLog(), source = log + "App";
            // The source is registered to the new log, so entries written under it land in that
            // log.
            EventLog.CreateEventSource(source, log);
            EventLog.WriteEntry(source, "Disk is full", EventLogEntryType.Error, 1001, 2, new byte[] { 1, 255 });
            EventLog.WriteEntry(source, "Started", EventLogEntryType.Information, 7, 0);

            Parsers.EventLog parser = new Parsers.EventLog();
            DBEventLog db = new DBEventLog("LogParserWeb");
            parser.RefreshEvents(log);
            // The second call finds stored maximum 2 and skips both entries.
            parser.RefreshEvents(log);
            DataRowCollection rows = db.GetEvents("EventLog = '" + log + "' order by RecordNumber").EventLog.Rows;
            Assert.Equal(2, rows.Count);
            // The first entry is record 1. Error is stored as type 1 with its category 2, Strings
            // equals the message, and the bytes {1, 255} become "01FF".
            Assert.Equal(new object[] { log, 1L, 1001L, 1L, "Error", 2L, source, "Disk is full", "Disk is full", "01FF" },
                         new[] { "EventLog", "RecordNumber", "EventID", "EventType", "EventTypeName", "EventCategory",
                                 "SourceName", "Strings", "Message", "Data" }.Select(c => rows[0][c]).ToArray());
            Assert.Equal(4L, rows[1]["EventType"]);

            EventLog.WriteEntry(source, "Stopped", EventLogEntryType.Warning, 8, 0);
            parser.RefreshEvents(log);
            // The missing log returns before touching the store, so the count stays 3.
            parser.RefreshEvents("NoSuch" + log);
            Assert.Equal(3, db.GetCount(null));
            Assert.Equal("Stopped", db.GetEvents("RecordNumber = 3").EventLog.Rows[0]["Message"]);

            // The first row gets a new RowNumber and inserts, the next (a RowNumber already stored)
            // fails: none of the dataset stays.
            LogParserDS copy = db.GetEvents(null);
            copy.EventLog.Rows[0]["RowNumber"] = DBNull.Value;
            Assert.ThrowsAny<DbException>(() => db.SaveEvents(copy));
            Assert.Equal(3, db.GetCount(null));
        }
    }
}
