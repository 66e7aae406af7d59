/*
 * Code-behind for the menu user control; its load handler is empty.
 */
using System;

namespace LogParserWeb.Web.Controls
{
    public partial class LogParserMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
