<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:HTMLComments ID="HTMLComments1" Caption="Comments" Bind="ServiceInsp.Comments" runat="server" />
