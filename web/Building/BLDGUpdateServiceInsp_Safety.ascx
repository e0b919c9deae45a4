<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gSafetyMessages" Caption="Safety Messages" Bind="ServiceInsp.Asset.SafetyMessages" KeyColumn="gcSafetyMessageKey" runat="server">
	<w:GridColumn ID="gcSafetyMessageKey" Bind="MessageKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcSortOrder" Bind="SortOrder" Caption="Sort Order" runat="server" />
	<w:GridColumn ID="gcMessage" Bind="Message" Caption="Safety Message" runat="server" />
</w:Grid>
