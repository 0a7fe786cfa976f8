<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form runat="server"><div class="tw-view" viewname="Galsanex.Platform.Application.Views.FormsPortalView, Galsanex.Platform.Application" state="MAIN"></div></form>
</body>
</html>
