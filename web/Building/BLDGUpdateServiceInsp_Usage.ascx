<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gUsage" Caption="Resource Usage" Bind="ServiceInsp.ResourceUsages" KeyColumn="gcUsageKey" Insert="true" DeleteRule="OnDeleteRecord" runat="server">
	<w:GridColumn ID="gcUsageKey" Bind="UsageKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcResource" Bind="Resource" Caption="Resource" Required="true" runat="server" />
	<w:GridColumn ID="gcQuantity" Bind="Quantity" Caption="Quantity" runat="server" />
</w:Grid>
