<%@ Control Language="C#" Inherits="Welririx.AssetManagement.Building.BuildingAssetLookup" %>
<w:SearchGridLayout ID="SearchGridLayout1" runat="server">
	<w:TabPane ID="gdSearchTabPane" runat="server">
		<w:TabPage ID="Search" Caption="Search" runat="server">
			<w:GroupBox ID="GBBuildingLookup" Caption="Look up Buildings" runat="server">
				<w:EditBox ID="EBBuildingID" Caption="Building ID" Bind="Building.ID" runat="server" />
				<w:EditBox ID="EBBuildingType" Caption="Type" Bind="Building.AssetType" runat="server" />
				<w:EditBox ID="ebDescription" Caption="Description" Bind="Building.Description" runat="server" />
				<w:EditBox ID="EBServiceStatus" Caption="Status" Bind="Building.Status" runat="server" />
				<w:EditBox ID="EBArea" Caption="Area" Bind="Building.Area" runat="server" />
				<w:EditBox ID="EBSubArea" Caption="Sub Area" Bind="Building.SubArea" runat="server" />
				<w:EditBox ID="EBDistrict" Caption="District" Bind="Building.District" runat="server" />
				<w:EditBox ID="EBLocation" Caption="Location" Bind="Building.Location" runat="server" />
				<w:EditBox ID="EBMapNo" Caption="Map Number" Bind="Building.MapNumber" runat="server" />
			</w:GroupBox>
			<w:NavigationBar ID="NavigationBar1" runat="server">
				<w:Button ID="btnSearch" Text="Search" Rule="PerformSearch" runat="server" />
			</w:NavigationBar>
		</w:TabPage>
		<w:TabPage ID="List" Caption="List" runat="server">
			<w:Grid ID="gdSearch" Bind="SearchResults" KeyColumn="gcKey" SelectRule="OnOpenAsset" runat="server">
				<w:GridColumn ID="gcKey" Bind="AssetKey" Hidden="true" runat="server" />
				<w:GridColumn ID="gridColumn1" Bind="ID" Caption="Building ID" runat="server" />
				<w:GridColumn ID="gridColumn2" Bind="Description" Caption="Description" runat="server" />
				<w:GridColumn ID="gcStatus" Bind="Status" Caption="Status" runat="server" />
				<w:GridColumn ID="gcArea" Bind="Area" Caption="Area" runat="server" />
				<w:GridColumn ID="gcLocation" Bind="Location" Caption="Location" runat="server" />
			</w:Grid>
		</w:TabPage>
	</w:TabPane>
</w:SearchGridLayout>
