<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.embed.calendar.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="frmJalmeVoEmbeddedForm" runat="server">
    </form>
</body>
</html>
