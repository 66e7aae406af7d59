/*
 * Code-behind for the query builder page. It declares the shared menu control, and its load
 * handler does no work.
 */
using LogParserWeb.Web.Controls;
using System;

namespace LogParserWeb.Web
{
    public partial class QueryBuilder : System.Web.UI.Page
    {
        #region ｜ Protected Controls ｜
        protected LogParserMenu menuCtl;
        #endregion
        #region ｜ Private Methods ｜

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
