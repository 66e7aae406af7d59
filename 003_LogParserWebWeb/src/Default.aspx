<%@ Page Language="C#" MasterPageFile="~/LogParser.Master" Inherits="LogParserWeb.Web._Default" Title="Log Parser Web" %>
<asp:Content ContentPlaceHolderID="MenuCPH" runat="server">
    <lp:LogParserMenu ID="menuCtl" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="LogParserCPH" runat="server">
    <h1>Log Parser Web</h1>
</asp:Content>
