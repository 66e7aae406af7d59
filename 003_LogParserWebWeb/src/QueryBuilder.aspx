<%@ Page Language="C#" MasterPageFile="~/LogParser.Master" Inherits="LogParserWeb.Web.QueryBuilder" Title="Query builder" %>
<asp:Content ContentPlaceHolderID="MenuCPH" runat="server">
    <lp:LogParserMenu ID="menuCtl" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="LogParserCPH" runat="server">
    <h1>Query builder</h1>
</asp:Content>
