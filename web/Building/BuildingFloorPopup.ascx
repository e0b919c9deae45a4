<%@ Control Language="C#" Inherits="Welririx.AssetManagement.Building.BuildingFloorPopup" %>
<w:SearchGridLayout ID="AssetPopup" runat="server">
	<w:Grid ID="gAssetPopup" KeyColumn="gcFloorID" SelectRule="OnSelect" runat="server">
		<w:GridColumn ID="gcFloorID" Bind="FloorID" Caption="Floor ID" runat="server" />
	</w:Grid>
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="btnCancel" Text="Cancel" Rule="OnCancelFloor" runat="server" />
	</w:NavigationBar>
</w:SearchGridLayout>
