<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.portal.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="JalmeVo_Form" runat="server">
    </form>
</body>
</html>
