<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:AttachmentsCtl ID="acAssetAttachments" Bind="Building" runat="server" />
