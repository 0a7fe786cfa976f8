<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.login.v2.Default" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
</head>
<body>
    <form id="JalmeVo_Form" runat="server">
        <%= GetDisplayName() %>
        <div class="tw-view" viewname="Galsanex.Platform.Application.Views.LoginView, Galsanex.Platform.Application" state="GRID" redirect="/admin/"></div>
    </form>
</body>
</html>
