<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gRecords" Bind="DetailLinks" KeyColumn="gcDetailCode" DeleteRule="OnDeleteRecord" runat="server">
	<w:GridColumn ID="gcDetailCode" Bind="Detail.DetailCode" Caption="Detail" ReadOnly="true" runat="server" />
	<w:GridColumn ID="gcDescription" Bind="Detail.Description" Caption="Description" ReadOnly="true" runat="server" />
</w:Grid>
<w:Button ID="btnAdd" Text="Add" Rule="OnAddLink" runat="server" />
<w:Button ID="btnSave" Text="Save" Rule="OnSave" runat="server" />
<w:Button ID="btnCancel" Text="Cancel" Rule="CloseModalView" runat="server" />
