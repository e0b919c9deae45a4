<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gdFloor" Bind="Building.Asset.BuildingFloors" KeyColumn="gcFloorKey" AddRule="OnFloorAdd" UpdateRule="OnFloorUpd" DeleteRule="OnFloorDel" runat="server">
	<w:GridColumn ID="gcFloorKey" Bind="FloorDetailKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcFloorID" Bind="FloorID" Caption="Floor ID" runat="server" />
	<w:GridColumn ID="gcFloorDesc" Bind="Description" Caption="Description" runat="server" />
	<w:GridColumn ID="gcFloorArea" Bind="AreaSize" Caption="Area" runat="server" />
	<w:GridColumn ID="gcFloorAreaUM" Bind="AreaSizeUnitOfMeasure" Caption="Unit" runat="server" />
	<w:GridColumn ID="gcFloorUse" Bind="BuildingUse" Caption="Building Use" runat="server" />
	<w:GridColumn ID="gcFloorConstType" Bind="ConstructionType" Caption="Construction" runat="server" />
</w:Grid>
