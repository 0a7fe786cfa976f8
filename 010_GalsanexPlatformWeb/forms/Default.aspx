<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
</body>
</html>
