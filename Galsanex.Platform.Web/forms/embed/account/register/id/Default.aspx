<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.embed.account.register.id.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="frmJalmeVoEmbeddedForm" runat="server">
        <div class="tw-view" viewname="Galsanex.Platform.Application.Views.UserSignupFormView, Galsanex.Platform.Application" state="PUBLICWITHID"></div>
    </form>
</body>
</html>
