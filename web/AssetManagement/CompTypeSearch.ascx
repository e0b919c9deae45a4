<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gResults" Bind="SearchResults" KeyColumn="gcCode" SelectRule="OnSelect" runat="server">
	<w:GridColumn ID="gcCode" Bind="Code" Caption="Component Type" runat="server" />
	<w:GridColumn ID="gcDescription" Bind="Description" Caption="Description" runat="server" />
</w:Grid>
<w:Button ID="btnCancel" Text="Cancel" Rule="OnCancel" runat="server" />
