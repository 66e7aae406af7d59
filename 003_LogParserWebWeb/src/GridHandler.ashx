<%@ WebHandler Language="C#" Class="LogParserWeb.Web.GridHandler" %>
