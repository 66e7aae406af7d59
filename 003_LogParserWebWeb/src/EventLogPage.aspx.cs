/*
 * Fills the event log page's six filter drop-downs on the first request. Page_Load takes the log
 * source from the request, defaulting to Application, and calls InitEvents only when the request
 * is not a postback. InitEvents calls RefreshEvents for that source. It then asks DBEventLog for
 * the distinct values of six columns, limited to that source. Each list gets a Select placeholder
 * first and is bound to its HtmlSelect.
 */
using LogParserWeb.Core.Parsers;
using LogParserWeb.Data;
using LogParserWeb.Web.Controls;
using System;
using System.Web.UI.HtmlControls;

namespace LogParserWeb.Web
{
    public partial class EventLogPage : System.Web.UI.Page
    {
        #region ｜ Protected Controls ｜
        protected LogParserMenu menuCtl;
        protected HtmlSelect evtType;
        protected HtmlSelect eventTypeName;
        protected HtmlSelect evtCategory;
        protected HtmlSelect eventCategoryName;
        protected HtmlSelect evtID;
        protected HtmlSelect srcName;
        #endregion


        #region ｜ Private methods ｜

        protected void Page_Load(object sender, EventArgs e)
        {
            // Request.Params looks in the query string, form, cookies and server variables, so
            // source can come from a link or a posted field.
            var src = Request.Params["source"];
            if (String.IsNullOrEmpty(src)) src = "Application";
            // Binding only on the first request stops postbacks from replacing the lists and
            // losing the user's choices.
            if(!IsPostBack)
            {
                InitEvents(src);
            }
        }

        private void InitEvents(string source)
        {
            var evtLog = new EventLog();
            evtLog.RefreshEvents(source);
            var db = new DBEventLog("LogParserWeb");
            // Doubling single quotes keeps the value inside the SQL string literal: a source
            // My'Log becomes lower('My''Log').
            var safeSource = source.Replace("'", "''");
            // Both sides are lowercased so the match ignores case: a source of application finds
            // rows stored as Application.
            var evtypename = db.GetColumnUniqueValues("EventTypeName",
                                                      "lower(EventLog) = lower('" + safeSource + "')");
            // Index 0 holds the Select placeholder, so it shows first and the real values start at
            // index 1.
            evtypename.Insert(0, "Select");
            eventTypeName.DataSource = evtypename;
            eventTypeName.DataBind();

            var srcname = db.GetColumnUniqueValues("SourceName",
                                                   "lower(EventLog) = lower('" + safeSource + "')");
            srcname.Insert(0, "Select");
            srcName.DataSource = srcname;
            srcName.DataBind();

            var evtcategory = db.GetColumnUniqueValues("EventCategory",
                                                       "lower(EventLog) = lower('" + safeSource + "')");
            evtcategory.Insert(0, "Select");
            evtCategory.DataSource = evtcategory;
            evtCategory.DataBind();

            var evtcatname = db.GetColumnUniqueValues("EventCategoryName",
                                                      "lower(EventLog) = lower('" + safeSource + "')");
            evtcatname.Insert(0, "Select");
            eventCategoryName.DataSource = evtcatname;
            eventCategoryName.DataBind();

            var evtids = db.GetColumnUniqueValues("EventID",
                                                      "lower(EventLog) = lower('" + safeSource + "')");
            evtids.Insert(0, "Select");
            evtID.DataSource = evtids;
            evtID.DataBind();

            var evttypes = db.GetColumnUniqueValues("EventType",
                                                     "lower(EventLog) = lower('" + safeSource + "')");
            evttypes.Insert(0, "Select");
            evtType.DataSource = evttypes;
            evtType.DataBind();
        }

        #endregion
    }
}
