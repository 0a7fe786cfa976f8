<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/Templates/JalmeVo_Template.Master" Inherits="Galsanex.Platform.Web.forms.inquiry.Default" %>
<asp:Content ContentPlaceHolderID="cntBody" runat="server">
    <div class="tw-view" viewname="Galsanex.Platform.Application.Views.InquiryOnlineView, Galsanex.Platform.Application" state="NEW"></div>
</asp:Content>
