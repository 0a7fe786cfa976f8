<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.auth.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal ID="txtErrorMessage" runat="server" />
        <asp:PlaceHolder ID="phLinkBack" runat="server"><a href="<asp:Literal ID="txtReturnUrl" runat="server" />">Return</a></asp:PlaceHolder>
    </form>
</body>
</html>
