<%@ Page Language="C#" Inherits="Welririx.AssetManagement.Building.BuildingRoomAdd" %>
<html>
<head><title>Building Room</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:GroupBox ID="gbRoom" Caption="Room" runat="server">
		<w:EditBox ID="ebRoomID" Caption="Room ID" Bind="BuildingRoom.RoomID" Required="true" runat="server" />
		<w:EditBox ID="ebFloorID" Caption="Floor ID" runat="server" />
		<w:Button ID="btnFloorPopup" Text="..." Source="ebFloorID" Rule="OnPopupFloor" runat="server" />
		<w:EditBox ID="ebDescription" Caption="Description" Bind="BuildingRoom.Description" runat="server" />
		<w:EditBox ID="ebRoomType" Caption="Type" Bind="BuildingRoom.Type" runat="server" />
		<w:EditBox ID="ebBuildingUse" Caption="Building Use" Bind="BuildingRoom.BuildingUse" runat="server" />
		<w:EditBox ID="ebFloorType" Caption="Flooring" Bind="BuildingRoom.FlooringType" runat="server" />
		<w:EditBox ID="ebCeilingType" Caption="Ceiling Type" Bind="BuildingRoom.CeilingType" runat="server" />
		<w:EditBox ID="ebCeilingHt" Caption="Ceiling Height" Bind="BuildingRoom.CeilingHeight" runat="server" />
		<w:EditBox ID="ebConstType" Caption="Construction Type" Bind="BuildingRoom.ConstructionType" runat="server" />
		<w:EditBox ID="ebRoomDepth" Caption="Depth" Bind="BuildingRoom.Depth" runat="server" />
		<w:EditBox ID="ebRoomWidth" Caption="Width" Bind="BuildingRoom.Width" runat="server" />
		<w:EditBox ID="ebMaxOcc" Caption="Maximum Occupancy" Bind="BuildingRoom.MaximumOccupancy" runat="server" />
		<w:EditBox ID="ebAreaSize" Caption="Area" Bind="BuildingRoom.AreaSize" runat="server" />
		<w:EditBox ID="ebAreaUOM" Caption="Unit" Bind="BuildingRoom.AreaSizeUnitOfMeasure" runat="server" />
		<w:HTMLComments ID="HTMLComments1" Caption="Comments" Bind="BuildingRoom.Comments" runat="server" />
	</w:GroupBox>
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="button1" Text="Save" Rule="OnSaveRoom" runat="server" />
		<w:Button ID="button2" Text="Cancel" Rule="CloseModalView" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
