<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gdComponents" Bind="Building.Asset.BLDGLinkComponents" KeyColumn="gcComponentType" Insert="true" DeleteRule="DeleteGridData" runat="server">
	<w:GridColumn ID="gcComponentType" Bind="ComponentType.Code" Caption="Component Type" runat="server" />
	<w:GridColumn ID="gcComponentDesc" Bind="ComponentType.Description" Caption="Description" ReadOnly="true" runat="server" />
</w:Grid>
