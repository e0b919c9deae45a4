<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gAssets" Bind="Assets" KeyColumn="gcAssetKey" MultiSelect="true" SelectRule="OnSelect" runat="server">
	<w:GridColumn ID="gcAssetKey" Bind="AssetKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcAssetType" Bind="AssetType.Description" Caption="Type" runat="server" />
	<w:GridColumn ID="gcUnitID" Bind="ID" Caption="ID" runat="server" />
	<w:GridColumn ID="gcUnitDesc" Bind="Description" Caption="Description" runat="server" />
</w:Grid>
<w:Button ID="btnCancel" Text="Cancel" Rule="OnCancel" runat="server" />
