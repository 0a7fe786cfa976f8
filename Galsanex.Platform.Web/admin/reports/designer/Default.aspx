<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.admin.reports.designer.Default" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.XtraReports.Web" TagPrefix="dxxr" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <dxxr:ASPxReportDesigner ID="reportDesigner" runat="server" OnSaveReportLayout="reportDesigner_SaveReportLayout" />
    </form>
</body>
</html>
