<%@ Page Language="C#" Inherits="Welririx.AssetManagement.Building.BuildingAssetInfoViewer" %>
<html>
<head><title>Building</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="btnSave" Text="Save" Rule="DefaultUpdateRule" runat="server" />
		<w:Button ID="btnMove" Text="Move Assets" Rule="OnMoveAssets" runat="server" />
		<w:Button ID="btnServiceInspection" Text="Create Service Inspection" Rule="OnCreateServiceInspection" runat="server" />
		<w:Button ID="btnComponentInspection" Text="Create Component Inspection" Rule="OnCreateComponentInspection" runat="server" />
	</w:NavigationBar>
	<w:GroupBox ID="GroupBox1" Caption="Building" runat="server">
		<w:EditBox ID="EBUnitID" Caption="Building ID" Bind="Building.ID" Required="true" runat="server" />
		<w:EditBox ID="EBAssetDescription" Caption="Description" Bind="Building.Description" runat="server" />
		<w:Label ID="ebUnitType" Caption="Type" Bind="Building.AssetType.Description" runat="server" />
		<w:EditBox ID="EBServiceStatus" Caption="Status" Bind="Building.Status" runat="server" />
		<w:EditBox ID="EBInstalledDate" Caption="Installed" Bind="Building.InstalledDate" runat="server" />
		<w:EditBox ID="EBExpireDate" Caption="Expires" Bind="Building.ExpireDate" runat="server" />
		<w:EditBox ID="EBExpiredBy" Caption="Expired By" Bind="Building.ExpiredBy" runat="server" />
		<w:EditBox ID="EBOwnership" Caption="Ownership" Bind="Building.Ownership" runat="server" />
		<w:EditBox ID="EBAsBuilt" Caption="As Built" Bind="Building.AsBuilt" runat="server" />
		<w:EditBox ID="EBBudgetNumber" Caption="Budget Number" Bind="Building.BudgetNumber" runat="server" />
	</w:GroupBox>
	<w:TabPane ID="TPViewer" runat="server">
		<w:TabPage ID="tpLocation" Caption="Location" Method="Rule_swpLocation" runat="server" />
		<w:TabPage ID="tpAssociated" Caption="Associated" Method="Rule_swpAssociated" runat="server" />
		<w:TabPage ID="tpAttach" Caption="Attachments" Method="Rule_swpAttach" runat="server" />
		<w:TabPage ID="tpComments" Caption="Comments" Method="Rule_swpComments" runat="server" />
		<w:TabPage ID="tpFloor" Caption="Floors" Method="Rule_swpFloor" runat="server" />
		<w:TabPage ID="tpRoom" Caption="Rooms" Method="Rule_swpRoom" runat="server" />
		<w:TabPage ID="tpAssocAsset" Caption="Associated Assets" Method="Rule_swpAssocAsset" runat="server" />
		<w:TabPage ID="tpAddresses" Caption="Addresses" Method="Rule_swpAddresses" runat="server" />
		<w:TabPage ID="tpComponents" Caption="Components" Method="Rule_swpComponents" runat="server" />
	</w:TabPane>
</form></body>
</html>
