<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.account.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form runat="server"><div class="tw-view" viewname="Galsanex.Platform.Application.Views.MyAccountView, Galsanex.Platform.Application" state="EDIT"></div></form>
</body>
</html>
