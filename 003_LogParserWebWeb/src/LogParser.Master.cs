/*
 * Code-behind for the master page. It declares the form and the three content placeholders that
 * pages fill, including the menu area; its load handler is empty.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LogParserWeb.Web
{
    public partial class LogParserMaster : System.Web.UI.MasterPage
    {
        #region ｜ Protected Controls ｜
        protected ContentPlaceHolder LogParserHCH;
        protected HtmlForm logParserForm;
        protected ContentPlaceHolder MenuCPH;
        protected ContentPlaceHolder LogParserCPH;
        #endregion


        #region ｜ Private Methods ｜

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
