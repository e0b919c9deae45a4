<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gdRoom" Bind="Building.Asset.BuildingRooms" KeyColumn="gcRoomKey" AddRule="OnRoomAdd" UpdateRule="OnRoomUpd" runat="server">
	<w:GridColumn ID="gcRoomKey" Bind="RoomDetailKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcRoomID" Bind="RoomID" Caption="Room ID" runat="server" />
	<w:GridColumn ID="gcRoomsFloorID" Bind="Floor.FloorID" Caption="Floor ID" runat="server" />
	<w:GridColumn ID="gcRoomDesc" Bind="Description" Caption="Description" runat="server" />
	<w:GridColumn ID="gcRoomType" Bind="Type" Caption="Type" runat="server" />
	<w:GridColumn ID="gcRoomBuildingUse" Bind="BuildingUse" Caption="Building Use" runat="server" />
	<w:GridColumn ID="gcOccupancy" Bind="MaximumOccupancy" Caption="Max. Occupancy" runat="server" />
	<w:GridColumn ID="gcAreaSize" Bind="AreaSize" Caption="Area" runat="server" />
</w:Grid>
