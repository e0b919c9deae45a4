<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gRecords" Bind="InspTypes" KeyColumn="gcCode" Insert="true" DeleteRule="OnDeleteRecord" runat="server">
	<w:GridColumn ID="gcCode" Bind="Code" Caption="Code" Required="true" runat="server" />
	<w:GridColumn ID="gcDescription" Bind="Description" Caption="Description" runat="server" />
</w:Grid>
<w:Button ID="btnSave" Text="Save" Rule="OnSave" runat="server" />
<w:Button ID="btnCancel" Text="Cancel" Rule="CloseModalView" runat="server" />
