<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gdSafetyMessages" Caption="Safety Messages" Bind="Building.SafetyMessages" KeyColumn="gcMessageKey" Insert="true" runat="server">
	<w:GridColumn ID="gcMessageKey" Bind="MessageKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcSortOrder" Bind="SortOrder" Caption="Sort Order" runat="server" />
	<w:GridColumn ID="gcMessage" Bind="Message" Caption="Safety Message" runat="server" />
</w:Grid>
