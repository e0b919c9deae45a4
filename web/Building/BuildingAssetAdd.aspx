<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Create Building</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:Label ID="lbUnitID" Caption="Building ID" Bind="Building.ID" runat="server" />
	<w:Label ID="lbDescription" Caption="Description" Bind="Building.Description" runat="server" />
	<w:Grid ID="gdFloor" Caption="Floors" Bind="Building.Asset.BuildingFloors" KeyColumn="gcFloorID" AddRule="OnFloorAdd" UpdateRule="OnFloorUpd" DeleteRule="OnFloorDel" runat="server">
		<w:GridColumn ID="gcFloorID" Bind="FloorID" Caption="Floor ID" runat="server" />
		<w:GridColumn ID="gcFloorDesc" Bind="Description" Caption="Description" runat="server" />
		<w:GridColumn ID="gcFloorArea" Bind="AreaSize" Caption="Area" runat="server" />
		<w:GridColumn ID="gcFloorUse" Bind="BuildingUse" Caption="Building Use" runat="server" />
	</w:Grid>
	<w:Grid ID="gdRoom" Caption="Rooms" KeyColumn="gcRoomID" AddRule="OnBldgRoomAdd" UpdateRule="OnBldgRoomUpd" DeleteRule="OnBldgRoomDel" runat="server">
		<w:GridColumn ID="gcRoomID" Caption="Room ID" runat="server" />
		<w:GridColumn ID="gcRoomDesc" Caption="Description" runat="server" />
		<w:GridColumn ID="gcRoomsFloorID" Caption="Floor ID" runat="server" />
		<w:GridColumn ID="gcRoomType" Caption="Type" runat="server" />
		<w:GridColumn ID="gcRoomBuildingUse" Caption="Building Use" runat="server" />
		<w:GridColumn ID="gcFlooringType" Caption="Flooring" runat="server" />
		<w:GridColumn ID="gcCeilingType" Caption="Ceiling" runat="server" />
		<w:GridColumn ID="gcCeilingHeight" Caption="Ceiling Height" runat="server" />
		<w:GridColumn ID="gcRoomConstType" Caption="Construction" runat="server" />
		<w:GridColumn ID="gcRoomDepth" Caption="Depth" runat="server" />
		<w:GridColumn ID="gcRoomWidth" Caption="Width" runat="server" />
		<w:GridColumn ID="gcOccupancy" Caption="Max. Occupancy" runat="server" />
		<w:GridColumn ID="gcAreaSize" Caption="Area" runat="server" />
		<w:GridColumn ID="gcRoomAreaUM" Caption="Unit" runat="server" />
		<w:GridColumn ID="gcRoomComments" Caption="Comments" runat="server" />
	</w:Grid>
	<w:Grid ID="gAddressesGrid" Caption="Addresses" Bind="Building.Asset.AssetAddresses" KeyColumn="gcAddressKey" AddRule="AddressPopupRule" DeleteRule="DeleteAddressLinkRule" runat="server">
		<w:GridColumn ID="gcAddressKey" Bind="Address.AddressKey" Hidden="true" runat="server" />
		<w:GridColumn ID="gcStreet" Bind="Address.Street" Caption="Street" runat="server" />
		<w:GridColumn ID="gcCity" Bind="Address.City" Caption="City" runat="server" />
	</w:Grid>
	<w:Grid ID="gBldgAssocAssets" Caption="Associated Assets" KeyColumn="gcAssetsKey" AddRule="AssetPopupRule" DeleteRule="DeleteAssetLinkRule" runat="server">
		<w:GridColumn ID="gcAssetType" Caption="Type" runat="server" />
		<w:GridColumn ID="gcUnitID" Caption="ID" runat="server" />
		<w:GridColumn ID="gcUnitDesc" Caption="Description" runat="server" />
		<w:GridColumn ID="gcExpired" Caption="Expires" runat="server" />
		<w:GridColumn ID="gcQualifier" Caption="Qualifier" runat="server" />
		<w:GridColumn ID="gcAssetsKey" Bind="AssetKey" Hidden="true" runat="server" />
	</w:Grid>
	<w:Grid ID="gdComponents" Caption="Components" Bind="Building.Asset.BLDGLinkComponents" KeyColumn="gcComponentType" Insert="true" DeleteRule="DeleteGridData" runat="server">
		<w:GridColumn ID="gcComponentType" Bind="ComponentType.Code" Caption="Component Type" runat="server" />
		<w:GridColumn ID="gcComponentDesc" Bind="ComponentType.Description" Caption="Description" ReadOnly="true" runat="server" />
	</w:Grid>
	<w:NavigationBar ID="NBAddAsset" runat="server">
		<w:Button ID="btnPrevious" Text="Previous" Rule="OnPreviousToCreateAsset" runat="server" />
		<w:Button ID="btnFinish" Text="Finish" Rule="FinishRule" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
