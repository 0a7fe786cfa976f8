<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.admin.reports.charts.Default" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.XtraCharts.Web" TagPrefix="dxchartsui" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <dxchartsui:WebChartControl ID="chartViewer" runat="server" />
        <dx:ASPxButton ID="ASPxButton1" runat="server" />
        <dx:ASPxButton ID="ASPxButton2" runat="server" />
    </form>
</body>
</html>
