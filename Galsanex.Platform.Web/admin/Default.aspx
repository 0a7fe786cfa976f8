<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.admin.Default" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
</head>
<body>
    <form id="JalmeVo_Form" runat="server">
        <%= GetDisplayName() %>
        <div class="tw-view" viewname="Galsanex.Platform.Application.Views.GalsanexPlatformAdminView, Galsanex.Platform.Application" state="MAIN"></div>
    </form>
</body>
</html>
