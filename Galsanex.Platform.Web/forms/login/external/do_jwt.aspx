<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.login.external.do_jwt" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
