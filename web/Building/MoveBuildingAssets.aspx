<%@ Page Language="C#" Inherits="Welririx.AssetManagement.Building.MoveBuildingAssets" %>
<html>
<head><title>Move Building Assets</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:GroupBox ID="GroupBox1" Caption="From" runat="server">
		<w:EditBox ID="ebFromFloor" Caption="Floor ID" runat="server" />
		<w:Button ID="btnFromFloor" Text="..." Source="ebFromFloor" Rule="OnFloorPopup" runat="server" />
		<w:EditBox ID="ebFromRoom" Caption="Room ID" runat="server" />
		<w:Button ID="btnFromRoom" Text="..." Source="ebFromRoom" Rule="OnRoomPopup" runat="server" />
	</w:GroupBox>
	<w:GroupBox ID="GroupBox2" Caption="To" runat="server">
		<w:EditBox ID="ebToFloor" Caption="Floor ID" runat="server" />
		<w:Button ID="btnToFloor" Text="..." Source="ebToFloor" Rule="OnFloorPopup" runat="server" />
		<w:EditBox ID="ebToRoom" Caption="Room ID" runat="server" />
		<w:Button ID="btnToRoom" Text="..." Source="ebToRoom" Rule="OnRoomPopup" runat="server" />
	</w:GroupBox>
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="button1" Text="Next" Rule="OnNextPage" runat="server" />
		<w:Button ID="button2" Text="Cancel" Rule="OnCancelFloorRoom" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
