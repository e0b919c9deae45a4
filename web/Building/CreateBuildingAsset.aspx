<%@ Page Language="C#" Inherits="Welririx.AssetManagement.Building.CreateBuildingAsset" %>
<%@ Register TagPrefix="b" TagName="Location" Src="BLDGViewer_Location.ascx" %>
<html>
<head><title>Create Building</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:GroupBox ID="GroupBox1" Caption="Building" runat="server">
		<w:EditBox ID="EBUnitID" Caption="Building ID" Bind="Building.ID" Required="true" runat="server" />
		<w:EditBox ID="EBAssetDescription" Caption="Description" Bind="Building.Description" runat="server" />
	</w:GroupBox>
	<b:Location ID="ucLocation" runat="server" />
	<w:NavigationBar ID="NBCreateAsset" runat="server">
		<w:Button ID="btnNext" Text="Next" Rule="OnNextFromCreateAsset" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
