<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gAssocAssets" Bind="Building.AssociatedAssets" KeyColumn="gcAssetKey" AddRule="AssetPopupRule" DeleteRule="DeleteAssetLinkRule" runat="server">
	<w:GridColumn ID="gcAssetKey" Bind="AssetKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcAssetType" Bind="AssetType.Description" Caption="Type" runat="server" />
	<w:GridColumn ID="gcUnitID" Bind="ID" Caption="ID" runat="server" />
	<w:GridColumn ID="gcUnitDesc" Bind="Description" Caption="Description" runat="server" />
	<w:GridColumn ID="gcFloorID" Bind="BuildingFloor.FloorID" Caption="Floor" runat="server" />
	<w:GridColumn ID="gcRoomID" Bind="BuildingRoom.RoomID" Caption="Room" runat="server" />
</w:Grid>
