/*
 * Drives the running site over HTTP against a fresh event log that holds two entries. It fetches
 * each page and checks the shared menu, then the filter drop-downs built from the log's values,
 * then the JSON grid handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LogParserWeb.Tests
{
    /// <summary>
    /// Runs against the site that start.sh serves, which test.sh starts.
    /// </summary>
    public class SiteTests
    {
        [Fact]
        public async Task SiteServesPagesFiltersAndGrid()
        {
            string log = TestStore.NewLog(), source = log + "App";
            EventLog.CreateEventSource(source, log);
            EventLog.WriteEntry(source, "Disk is full", EventLogEntryType.Error, 1001, 2);
            EventLog.WriteEntry(source, "Started", EventLogEntryType.Information, 7, 0);

            // Fixed local address and port where the site is expected to listen.
            using (HttpClient client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") })
            {
                string[] menu = { "Default.aspx", "WindowsEventLog.aspx", "W3CLogPage.aspx", "QueryBuilder.aspx" };
                string html = null;
                // The log's own page comes last, so html keeps its markup for the filter parsing
                // below.
                foreach (string page in new[] { "Default.aspx", "W3CLogPage.aspx", "QueryBuilder.aspx",
                                                "EventLogPage.aspx?source=" + log })
                {
                    html = await client.GetStringAsync(page);
                    // Every page must link to all four menu entries.
                    Assert.All(menu, link => Assert.Contains("href=\"" + link + "\"", html));
                }
                string logsPage = await client.GetStringAsync("WindowsEventLog.aspx");
                Assert.Contains("href=\"EventLogPage.aspx?source=Security\"", logsPage);

                // Greedy \w* backtracks to the last underscore, so an id like a_b_evtID is keyed
                // as evtID. Each key maps to its option values in page order. A repeated key would
                // make ToDictionary throw.
                Dictionary<string, string[]> filters = Regex.Matches(html,
                        "<select[^>]*id=\"\\w*_(\\w+)\">(.*?)</select>", RegexOptions.Singleline).Cast<Match>()
                    .ToDictionary(m => m.Groups[1].Value, m => Regex.Matches(m.Groups[2].Value, "<option value=\"([^\"]*)\"")
                        .Cast<Match>().Select(o => o.Groups[1].Value).ToArray());
                // Each list starts with the "Select" placeholder, followed by the log's values in
                // entry order: 1001, then 7.
                Assert.Equal(new[] { "Select", "1001", "7" }, filters["evtID"]);
                Assert.Equal(new[] { "Select", "1", "4" }, filters["evtType"]);
                Assert.Equal(new[] { "Select", "Error", "Information" }, filters["eventTypeName"]);
                Assert.Equal(new[] { "Select", "2", "0" }, filters["evtCategory"]);
                // The category names come out as the numbers in brackets.
                Assert.Equal(new[] { "Select", "(2)", "(0)" }, filters["eventCategoryName"]);
                Assert.Equal(new[] { "Select", source }, filters["srcName"]);

                // Ascending EventID puts Started (ID 7) before 1001, and cell 13 is the Message.
                JObject grid = JObject.Parse(await client.GetStringAsync(
                    "GridHandler.ashx?action=eventlog&source=" + log + "&sidx=EventID&sord=asc"));
                Assert.Equal("2", (string)grid["records"]);
                Assert.Equal("Started", (string)grid["rows"][0]["cell"][13]);

                // An unknown action gives 404, in line with ActionFactory returning null for it.
                Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("GridHandler.ashx?action=nosuch")).StatusCode);
            }
        }
    }
}
