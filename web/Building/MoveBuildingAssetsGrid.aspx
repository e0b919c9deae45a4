<%@ Page Language="C#" Inherits="Welririx.AssetManagement.Building.MoveBuildingAssetsGrid" %>
<html>
<head><title>Move Building Assets</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:Grid ID="gAssets" Caption="Assets to move" Bind="Assets" KeyColumn="gcAssetKey" MultiSelect="true" runat="server">
		<w:GridColumn ID="gcAssetKey" Bind="AssetKey" Hidden="true" runat="server" />
		<w:GridColumn ID="gcUnitID" Bind="ID" Caption="ID" runat="server" />
		<w:GridColumn ID="gcUnitDesc" Bind="Description" Caption="Description" runat="server" />
		<w:GridColumn ID="gcFloorID" Bind="BuildingFloor.FloorID" Caption="Floor" runat="server" />
		<w:GridColumn ID="gcRoomID" Bind="BuildingRoom.RoomID" Caption="Room" runat="server" />
	</w:Grid>
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="button3" Text="Previous" Rule="OnPreviousPage" runat="server" />
		<w:Button ID="button1" Text="Move" Rule="OnMoveAssets" runat="server" />
		<w:Button ID="button2" Text="Cancel" Rule="OnCancelFloorRoom" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
