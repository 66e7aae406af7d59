/*
 * Code-behind for the W3C log page. It reads the source from the request, defaulting to
 * Application, and calls InitEvents only on the first request. InitEvents has an empty body, so
 * nothing is bound.
 */
using LogParserWeb.Web.Controls;
using System;

namespace LogParserWeb.Web
{
    public partial class W3CLogPage : System.Web.UI.Page
    {
        #region ｜ Protected Controls ｜
        protected LogParserMenu menuCtl;
        #endregion

        #region ｜ Private Methods ｜

        protected void Page_Load(object sender, EventArgs e)
        {
            var src = Request.Params["source"];
            if(String.IsNullOrEmpty(src)) src = "Application";
            if (!IsPostBack)
            {
                InitEvents(src);
            }
        }

        private void InitEvents(string source)
        {
        }
        #endregion
    }
}
