<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/Templates/JalmeVo_Template.Master" Inherits="Galsanex.Platform.Web.forms.leadinquiry.Default" %>
<asp:Content ContentPlaceHolderID="cntTitle" runat="server"><asp:Literal ID="OurTitle" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="cntPageHeader" runat="server"><asp:Literal ID="OurPageHeader" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="cntBody" runat="server">
    <div class="tw-view" viewname="Galsanex.Platform.Application.Views.PublicLeadInquiryView, Galsanex.Platform.Application" state="NEW"></div>
</asp:Content>
