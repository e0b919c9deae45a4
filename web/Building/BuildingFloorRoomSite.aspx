<%@ Page Language="C#" Inherits="Welririx.AssetManagement.Building.BuildingFloorRoomSite" %>
<html>
<head><title>Site in Building</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:GroupBox ID="GroupBox1" runat="server">
		<w:Label ID="lbBuildingID" runat="server" />
		<w:EditBox ID="ebFloor" Caption="Floor ID" Bind="Building.BuildingFloor.FloorID" runat="server" />
		<w:Button ID="btnFloorPopup" Text="..." Rule="OnFloorPopup" runat="server" />
		<w:EditBox ID="ebRoom" Caption="Room ID" Bind="Building.BuildingRoom.RoomID" runat="server" />
		<w:Button ID="button3" Text="..." Rule="OnRoomPopup" runat="server" />
	</w:GroupBox>
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="button1" Text="Save" Rule="OnSaveFloorRoom" runat="server" />
		<w:Button ID="button2" Text="Cancel" Rule="OnCancelFloorRoom" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
