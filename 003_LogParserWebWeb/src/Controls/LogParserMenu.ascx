<%@ Control Language="C#" Inherits="LogParserWeb.Web.Controls.LogParserMenu" %>
<ul>
    <li><a href="Default.aspx">Home</a></li>
    <li><a href="WindowsEventLog.aspx">Windows event logs</a></li>
    <li><a href="W3CLogPage.aspx">W3C logs</a></li>
    <li><a href="QueryBuilder.aspx">Query builder</a></li>
</ul>
