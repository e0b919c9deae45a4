<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:GroupBox ID="gbSearch" Caption="Search" runat="server">
	<w:EditBox ID="ebStreet" Caption="Street" Bind="Address.Street" runat="server" />
	<w:EditBox ID="ebCity" Caption="City" Bind="Address.City" runat="server" />
	<w:Button ID="btnSearch" Text="Search" Rule="PerformSearch" runat="server" />
</w:GroupBox>
<w:Grid ID="gAddresses" Bind="SearchResults" KeyColumn="gcAddressKey" SelectRule="OnSelect" runat="server">
	<w:GridColumn ID="gcAddressKey" Bind="AddressKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcStreet" Bind="Street" Caption="Street" runat="server" />
	<w:GridColumn ID="gcCity" Bind="City" Caption="City" runat="server" />
	<w:GridColumn ID="gcPostalCode" Bind="PostalCode" Caption="Postal Code" runat="server" />
</w:Grid>
<w:GroupBox ID="gbNew" Caption="New Address" runat="server">
	<w:EditBox ID="ebNewStreet" Caption="Street" Bind="NewAddress.Street" Required="true" runat="server" />
	<w:EditBox ID="ebNewCity" Caption="City" Bind="NewAddress.City" runat="server" />
	<w:EditBox ID="ebNewPostalCode" Caption="Postal Code" Bind="NewAddress.PostalCode" runat="server" />
	<w:Button ID="btnAdd" Text="Add" Rule="OnAddAddress" runat="server" />
</w:GroupBox>
<w:Button ID="btnCancel" Text="Cancel" Rule="OnCancel" runat="server" />
