<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.auth.QuickBooksOnline" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <asp:DataGrid ID="dgGrid" runat="server" />
    </form>
</body>
</html>
