<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gAddressesGrid" Bind="Building.Asset.AssetAddresses" KeyColumn="gcAddressKey" AddRule="AddressPopupRule" DeleteRule="DeleteAddressLinkRule" runat="server">
	<w:GridColumn ID="gcAddressKey" Bind="Address.AddressKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcStreet" Bind="Address.Street" Caption="Street" runat="server" />
	<w:GridColumn ID="gcCity" Bind="Address.City" Caption="City" runat="server" />
	<w:GridColumn ID="gcPostalCode" Bind="Address.PostalCode" Caption="Postal Code" runat="server" />
</w:Grid>
