<%@ Page Language="C#" MasterPageFile="~/LogParser.Master" Inherits="LogParserWeb.Web.WindowsEventLog" Title="Windows event logs" %>
<asp:Content ContentPlaceHolderID="LogParserCPH" runat="server">
    <h1>Windows event logs</h1>
    <ul>
        <li><a href="EventLogPage.aspx?source=Application">Application</a></li>
        <li><a href="EventLogPage.aspx?source=System">System</a></li>
        <li><a href="EventLogPage.aspx?source=Security">Security</a></li>
    </ul>
</asp:Content>
