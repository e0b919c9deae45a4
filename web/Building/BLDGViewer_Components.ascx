<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gdComponents" Bind="Building.Asset.BLDGLinkComponents" KeyColumn="gcComponentType" runat="server">
	<w:GridColumn ID="gcComponentType" Bind="ComponentType.Code" Caption="Component Type" runat="server" />
	<w:GridColumn ID="gcComponentDesc" Bind="ComponentType.Description" Caption="Description" runat="server" />
</w:Grid>
