<%@ Page Language="C#" MasterPageFile="~/LogParser.Master" Inherits="LogParserWeb.Web.W3CLogPage" Title="W3C logs" %>
<asp:Content ContentPlaceHolderID="MenuCPH" runat="server">
    <lp:LogParserMenu ID="menuCtl" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="LogParserCPH" runat="server">
    <h1>W3C logs</h1>
</asp:Content>
