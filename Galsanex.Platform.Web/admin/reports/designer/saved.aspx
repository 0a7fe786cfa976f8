<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.admin.reports.designer.saved" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtTitle" runat="server" />
        <input type="checkbox" id="txtIsPublic" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:PlaceHolder ID="phSaveSuccess" runat="server" Visible="false">Saved.</asp:PlaceHolder>
        <asp:PlaceHolder ID="phSaveError" runat="server" Visible="false"><asp:Literal ID="txtErrorMessage" runat="server" /></asp:PlaceHolder>
    </form>
</body>
</html>
