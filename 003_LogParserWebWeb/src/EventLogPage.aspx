<%@ Page Language="C#" MasterPageFile="~/LogParser.Master" Inherits="LogParserWeb.Web.EventLogPage" Title="Event log" %>
<asp:Content ContentPlaceHolderID="LogParserHCH" runat="server">
    <link rel="stylesheet" href="node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <link rel="stylesheet" href="node_modules/free-jqgrid/dist/css/ui.jqgrid.min.css" />
    <script src="node_modules/jquery/dist/jquery.min.js"></script>
    <script src="node_modules/free-jqgrid/dist/jquery.jqgrid.min.js"></script>
</asp:Content>
<asp:Content ContentPlaceHolderID="MenuCPH" runat="server">
    <lp:LogParserMenu ID="menuCtl" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="LogParserCPH" runat="server">
    <p>
        <label>Event type <select id="evtType" runat="server"></select></label>
        <label>Event type name <select id="eventTypeName" runat="server"></select></label>
        <label>Event ID <select id="evtID" runat="server"></select></label>
        <label>Category <select id="evtCategory" runat="server"></select></label>
        <label>Category name <select id="eventCategoryName" runat="server"></select></label>
        <label>Source <select id="srcName" runat="server"></select></label>
    </p>
    <table id="grid"></table>
    <div id="pager"></div>
    <script>
        $(function () {
            // The cells' order of WindowsEvent.ToCollection(); each column sorts by its EventLog column.
            var columns = ["EventLog", "RecordNumber", "TimeGenerated", "TimeWritten", "EventID", "EventType",
                           "EventTypeName", "EventCategory", "EventCategoryName", "SourceName", "Strings",
                           "ComputerName", "SID", "Message", "Data"];
            // Each filter's request parameter, and the select that gives its value.
            var filters = { eventType: "evtType", eventTypeName: "eventTypeName", eventID: "evtID",
                            eventCategory: "evtCategory", eventCategoryName: "eventCategoryName", sourceName: "srcName" };
            var postData = { action: "eventlog" };
            $.each(filters, function (param, id) {
                var select = $("select[id$=" + id + "]");
                postData[param] = function () { return select.val(); };
                select.change(function () { $("#grid").trigger("reloadGrid", [{ page: 1 }]); });
            });
            $("#grid").jqGrid({
                url: "GridHandler.ashx" + location.search,
                datatype: "json",
                postData: postData,
                colModel: $.map(columns, function (c) { return { name: c, index: c }; }),
                pager: "#pager",
                rowNum: 10,
                rowList: [10, 20, 50],
                viewrecords: true,
                sortname: "TimeGenerated",
                sortorder: "desc"
            });
        });
    </script>
</asp:Content>
