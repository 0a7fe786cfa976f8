<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/Templates/JalmeVo_Template.Master" Inherits="Galsanex.Platform.Web.forms.inquiry.Default" %>
<asp:Content ContentPlaceHolderID="cntBody" runat="server">
</asp:Content>
