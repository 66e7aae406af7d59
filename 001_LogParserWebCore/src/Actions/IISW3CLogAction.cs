/*
 * Builds a filtered, paged query over stored event log rows from request parameters and returns a
 * jqGrid-style JSON payload. Execute hands the parameters to GetEventData, which assembles a WHERE
 * clause, counts the matching rows through DBEventLog to work out page totals, then fetches one
 * page of rows, parses each with the EventLog parser and serializes the JQGrid. The private
 * helpers decide which parameters reach the clause: numeric filters go in only if they parse as a
 * long, text filters are quote-escaped, and the sort column must consist of letters, digits or
 * underscores.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using LogParserWeb.Core.Entity;
using LogParserWeb.Core.Parsers;
using LogParserWeb.Data;
using Newtonsoft.Json;

namespace LogParserWeb.Core.Actions
{
    public class IISW3CLogAction : IAction
    {
        public IISW3CLogAction()
        { 
        
        }
        public string Execute(NameValueCollection reqParams)
        {
            string jsonObject = string.Empty;
            jsonObject = GetEventData(reqParams);
            return jsonObject;
        }

        /// <summary>
        /// Rejects null, empty and the literal word "select" in any case; a filter parameter that
        /// fails here is left out of the clause.
        /// </summary>
        private bool CheckSearchParam(string param)
        {
            return !string.IsNullOrEmpty(param) && !param.ToLower().Equals("select");
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its '...' literal, e.g. O'Brien becomes
        /// O''Brien; null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// True only when the whole string parses as a 64-bit integer, so "12" passes and "12x"
        /// does not; these values are inlined without quotes.
        /// </summary>
        private static bool IsNumber(string value)
        {
            long number;
            return long.TryParse(value, out number);
        }

        /// <summary>
        /// Allows only letters, digits and underscores, so the sort column cannot carry spaces or
        /// punctuation into ORDER BY.
        /// </summary>
        private static bool IsColumnName(string value)
        {
            return value.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        public string GetEventData(NameValueCollection reqParams)
        {
            JQGrid result = new JQGrid();
            int page, rows, start, end, totalRecordsCount, totalPages;

            string eventLog = reqParams["source"];
            string orderBy = reqParams["order"];

            string sidx = reqParams["sidx"];
            string sord = reqParams["sord"];
            string searchString = string.Empty;

            // TryParse leaves 0 for a missing or non-numeric value, and the next lines replace
            // that with page 1 and 10 rows.
            int.TryParse(reqParams["page"], out page);
            int.TryParse(reqParams["rows"], out rows);

            if (page <= 0) page = 1;
            if (rows <= 0) rows = 10;

            if (string.IsNullOrEmpty(eventLog))
            {
                eventLog = "Application";
            }
            else
            {
                // Only the first source of a comma-separated list is queried, e.g.
                // "System,Security" gives "System".
                eventLog = eventLog.Split(',')[0];
            }

            if (string.IsNullOrEmpty(sidx) || !IsColumnName(sidx))
            {
                // Without a valid sidx the sort is newest first by TimeGenerated, and the "order"
                // parameter is not used.
                orderBy = "TimeGenerated desc";
            }
            else
            {
                orderBy = sidx;
                // sord is appended only when it is a substring of "asc,desc", such as asc or desc.
                if (!string.IsNullOrEmpty(sord) && "asc,desc".Contains(sord.ToLower()))
                {
                    orderBy = orderBy + "  " + sord;
                }
            }

            string eventType = reqParams["eventType"];
            string eventTypeName = reqParams["eventTypeName"];
            string eventID = reqParams["eventID"];
            string eventCategory = reqParams["eventCategory"];
            string sourceName = reqParams["sourceName"];
            string eventCategoryName = reqParams["eventCategoryName"];
            string recordNumber = reqParams["recordNumber"];

            string timeGeneratedFrom = reqParams["timeGeneratedFrom"];
            string timeGeneratedTo = reqParams["timeGeneratedTo"];
            string timeWrittenFrom = reqParams["timeWrittenFrom"];
            string timeWrittenTo = reqParams["timeWrittenTo"];

            StringBuilder eqlWhere = new StringBuilder();
            // The clause always opens with a case-insensitive EventLog match, so each later
            // condition can begin with " and".
            eqlWhere.Append("lower(EventLog) = lower('" + EscapeSql(eventLog) + "')");

            // Numeric filters are written unquoted, so they are admitted only after IsNumber
            // succeeds.
            if (CheckSearchParam(eventType) && IsNumber(eventType))
                eqlWhere.Append(string.Format(" and {0} = {1} ", "EventType", eventType));

            if (CheckSearchParam(eventTypeName))
                eqlWhere.Append(string.Format(" and lower({0}) = lower('{1}')", "EventTypeName", EscapeSql(eventTypeName)));

            if (CheckSearchParam(eventID) && IsNumber(eventID))
                eqlWhere.Append(string.Format(" and {0} = {1}", "EventID", eventID));

            if (CheckSearchParam(eventCategory) && IsNumber(eventCategory))
                eqlWhere.Append(string.Format(" and {0} = {1} ", "EventCategory", eventCategory));

            if (CheckSearchParam(eventCategoryName))
                eqlWhere.Append(string.Format(" and lower({0}) = lower('{1}')", "EventCategoryName", EscapeSql(eventCategoryName)));

            if (CheckSearchParam(sourceName))
                eqlWhere.Append(string.Format(" and lower({0}) = lower('{1}')", "SourceName", EscapeSql(sourceName)));

            DBEventLog db = new DBEventLog("LogParserWeb");
            LogParserWeb.Core.Parsers.EventLog logger = new Parsers.EventLog();

            // The count runs on the clause before ORDER BY is appended.
            totalRecordsCount = db.GetCount(eqlWhere.ToString());
            // Example: 25 records with 10 rows gives 25 / 10 = 2, and remainder 5 raises the total
            // to 3 pages.
            totalPages = (int)(totalRecordsCount / rows);
            int mod = totalRecordsCount % rows;
            if (mod > 0) totalPages++;
            result.page = (page).ToString(); 
            result.records = totalRecordsCount.ToString(); 
            result.total = totalPages.ToString();

            // Page 3 with 10 rows gives start 20 and end 30, and GetEvents receives 21 and 30.
            start = (page - 1) * rows;
            end = start + rows;

            WindowsEvent windowsEvent = null;
            if (CheckSearchParam(sourceName))
                eqlWhere.Append(string.Format(" and lower({0}) = lower('{1}')", "SourceName", EscapeSql(sourceName)));

            // ORDER BY is appended last, after the count has been taken, so it shapes only the
            // page fetch.
            eqlWhere.Append(" Order by " + orderBy);
            var eventList = db.GetEvents(eqlWhere.ToString(), start + 1, end);

            foreach (LogParserWeb.Data.LogParserDS.EventLogRow r in eventList)
            {
                windowsEvent = logger.ParseEventLogRow(r);
                // Rows for which the parser returns null are skipped, so a page can hold fewer
                // rows than requested.
                if (windowsEvent != null)
                {
                    result.AddRow(windowsEvent.ToCollection());
                }
            }

            string jsonObject = JsonConvert.SerializeObject(result);
            return jsonObject;
        }
    }
}
