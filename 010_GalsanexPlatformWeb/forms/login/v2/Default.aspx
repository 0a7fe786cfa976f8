<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.login.v2.Default" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
</head>
<body>
    <form id="JalmeVo_Form" runat="server">
        <%= GetDisplayName() %>
    </form>
</body>
</html>
