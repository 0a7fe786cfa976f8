<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.embed.leadinquiry._default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="frmJalmeVoEmbeddedForm" runat="server">
        <div class="tw-view" viewname="Galsanex.Platform.Application.Views.PublicLeadInquiryView, Galsanex.Platform.Application" state="NEW"></div>
    </form>
</body>
</html>
