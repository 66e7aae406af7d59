/*
 * Code-behind for the Windows event log page; its load handler does nothing.
 */
using System;

namespace LogParserWeb.Web
{
    public partial class WindowsEventLog : System.Web.UI.Page
    {
        #region ｜ Private Methods ｜

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
