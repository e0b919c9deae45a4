<%@ Control Language="C#" Inherits="Welririx.AssetManagement.Building.BuildingRoomPopup" %>
<w:SearchGridLayout ID="AssetPopup" runat="server">
	<w:Grid ID="gAssetPopup" KeyColumn="gcRoomKey" SelectRule="OnSelect" runat="server">
		<w:GridColumn ID="gcFloorID" Bind="Floor.FloorID" Caption="Floor ID" runat="server" />
		<w:GridColumn ID="gcRoomID" Bind="RoomID" Caption="Room ID" runat="server" />
		<w:GridColumn ID="gcRoomKey" Bind="RoomDetailKey" Hidden="true" runat="server" />
	</w:Grid>
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="btnCancel" Text="Cancel" Rule="OnCancelRoom" runat="server" />
	</w:NavigationBar>
</w:SearchGridLayout>
