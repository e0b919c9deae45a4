<%@ Page Language="C#" Inherits="Welririx.AssetManagement.Building.BuildingFloorAdd" %>
<html>
<head><title>Building Floor</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:GroupBox ID="gbPerfInds" Caption="Floor" runat="server">
		<w:EditBox ID="ebFloorID" Caption="Floor ID" Bind="BuildingFloor.FloorID" Required="true" runat="server" />
		<w:EditBox ID="ebDescription" Caption="Description" Bind="BuildingFloor.Description" runat="server" />
		<w:EditBox ID="ebArea" Caption="Area" Bind="BuildingFloor.AreaSize" runat="server" />
		<w:EditBox ID="ebUOM" Caption="Unit" Bind="BuildingFloor.AreaSizeUnitOfMeasure" runat="server" />
		<w:EditBox ID="ebBuildingUse" Caption="Building Use" Bind="BuildingFloor.BuildingUse" runat="server" />
		<w:EditBox ID="ebConstType" Caption="Construction Type" Bind="BuildingFloor.ConstructionType" runat="server" />
		<w:HTMLComments ID="HTMLComments1" Caption="Comments" Bind="BuildingFloor.Comments" runat="server" />
	</w:GroupBox>
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="button1" Text="Save" Rule="OnSaveFloor" runat="server" />
		<w:Button ID="button2" Text="Cancel" Rule="CloseModalView" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
