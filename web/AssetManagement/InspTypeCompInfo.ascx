<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gRecords" Bind="InspType.Components" KeyColumn="gcCompType" Insert="true" DeleteRule="OnDeleteRecord" runat="server">
	<w:GridColumn ID="gcCompType" Bind="ComponentType.Code" Caption="Component Type" Required="true" runat="server" />
	<w:GridColumn ID="gcDescription" Bind="ComponentType.Description" Caption="Description" ReadOnly="true" runat="server" />
</w:Grid>
<w:Button ID="btnSave" Text="Save" Rule="OnSave" runat="server" />
<w:Button ID="btnCancel" Text="Cancel" Rule="CloseModalView" runat="server" />
