<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/Templates/JalmeVo_Template.Master" Inherits="Galsanex.Platform.Web.forms.account.register.id.Default" %>
<asp:Content ContentPlaceHolderID="cntTitle" runat="server"><asp:Literal ID="OurTitle" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="cntPageHeader" runat="server"><asp:Literal ID="OurPageHeader" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="cntBody" runat="server">
    <div class="tw-view" viewname="Galsanex.Platform.Application.Views.UserSignupFormView, Galsanex.Platform.Application" state="PUBLICWITHID"></div>
</asp:Content>
