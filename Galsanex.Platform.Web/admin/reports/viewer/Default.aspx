<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.admin.reports.viewer.Default" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.XtraReports.Web" TagPrefix="dxxr" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <dxxr:ASPxDocumentViewer ID="documentViewer" runat="server" OnCacheReportDocument="DocumentViewer_CacheReportDocument" OnRestoreReportDocumentFromCache="DocumentViewer_RestoreReportDocumentFromCache" OnCustomizeParameterEditors="documentViewer_CustomizeParameterEditors" />
    </form>
</body>
</html>
