<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.admin.rtf.edit.Default" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web.ASPxRichEdit" TagPrefix="dxre" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_OnClick" />
        <asp:PlaceHolder ID="phError" runat="server"><asp:Literal ID="txtErrorMessage" runat="server" /></asp:PlaceHolder>
        <dxre:ASPxRichEdit ID="DemoRichEdit" runat="server" OnPreRender="DemoRichEdit_PreRender" />
    </form>
</body>
</html>
