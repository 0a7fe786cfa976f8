<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.portal.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="JalmeVo_Form" runat="server">
        <div class="tw-view" viewname="Galsanex.Platform.Application.Views.UserPortalView, Galsanex.Platform.Application" state="MAIN"></div>
    </form>
</body>
</html>
