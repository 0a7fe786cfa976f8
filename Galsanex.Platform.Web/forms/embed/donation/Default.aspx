<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galsanex.Platform.Web.forms.embed.donation.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
</head>
<body>
    <form id="frmJalmeVoEmbeddedForm" runat="server">
        <script type="text/javascript">var DonationTemplateID = <%= DonationTemplateDisplay %>;</script>
        <div class="tw-view" viewname="Galsanex.Platform.Application.Views.PublicDonationFormView, Galsanex.Platform.Application" state="MAINNOLOGOUT" parameters='{"DonationTemplateID": <%= DonationTemplateDisplay %>}'></div>
    </form>
</body>
</html>
