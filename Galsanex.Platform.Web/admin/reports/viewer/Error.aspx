<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.admin.reports.viewer.Error" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal ID="txtErrorMessage" runat="server" />
    </form>
</body>
</html>
