<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.embed.account.reset.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="frmJalmeVoEmbeddedForm" runat="server">
        <div class="tw-view" viewname="Galsanex.Platform.Application.Views.MyAccountView, Galsanex.Platform.Application" state="RESETPASSWORD"></div>
    </form>
</body>
</html>
