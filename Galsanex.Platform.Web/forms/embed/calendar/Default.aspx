<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.embed.calendar.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="frmJalmeVoEmbeddedForm" runat="server">
        <div class="tw-view" viewname="Galsanex.Platform.Application.Views.PublicEventCalendarView, Galsanex.Platform.Application" state="CALENDARS"></div>
    </form>
</body>
</html>
