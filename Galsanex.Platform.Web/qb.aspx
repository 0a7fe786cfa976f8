<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.qb" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal ID="litQB" runat="server" />
        <asp:Button ID="btnAuthenticate" runat="server" Text="Authenticate with QBO" OnClick="AuthQBO" />
        <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="ClearSession" Visible="false" />
    </form>
</body>
</html>
