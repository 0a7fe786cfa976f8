<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.admin.rtf.Default" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web.ASPxRichEdit" TagPrefix="dxre" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <h1><asp:Literal ID="txtHeader" runat="server" /></h1>
        <asp:PlaceHolder ID="fldUpdate" runat="server"><asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="btnSave_OnClick" /></asp:PlaceHolder>
        <asp:CheckBox ID="chkPush" runat="server" Text="Push to document center" Visible="false" />
        <asp:TextBox ID="txtSaveAsTitle" runat="server" /> <asp:LinkButton ID="btnSaveAs" runat="server" Text="Save As" OnClick="btnSaveAs_OnClick" />
        <asp:LinkButton ID="btnDownloadPdfAsOneFile" runat="server" Text="PDF (one file)" OnClick="btnDownloadPdfAsOneFile_Click" />
        <asp:LinkButton ID="btnDownloadPdfAsZip" runat="server" Text="PDF (zip)" OnClick="btnDownloadPdfAsZip_Click" />
        <asp:LinkButton ID="btnDownloadDocsAsZip" runat="server" Text="DOCX (zip)" OnClick="btnDownloadDocxAsZip_Click" />
        <asp:LinkButton ID="btnDownloadRtfAsZip" runat="server" Text="RTF (zip)" OnClick="btnDownloadRtfAsZip_Click" />
        <asp:PlaceHolder ID="phError" runat="server"><asp:Literal ID="txtErrorMessage" runat="server" /></asp:PlaceHolder>
        <dxre:ASPxRichEdit ID="DemoRichEdit" runat="server" OnPreRender="DemoRichEdit_PreRender" />
    </form>
</body>
</html>
