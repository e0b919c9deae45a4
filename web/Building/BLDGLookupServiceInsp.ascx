<%@ Control Language="C#" Inherits="Welririx.AssetManagement.Building.BLDGLookupServiceInsp" %>
<w:SearchGridLayout ID="SearchGridLayout1" runat="server">
	<w:GroupBox ID="GroupBox1" Caption="Look up Service Inspections" runat="server">
		<w:EditBox ID="ebInspNum" Caption="Number" DataType="Number" runat="server" />
		<w:EditBox ID="inspTypeEditBox" Caption="Inspection Type" runat="server" />
		<w:EditBox ID="ebAssetID" Caption="Building ID" runat="server" />
		<w:SearchRange ID="srSchedDate" Caption="Scheduled" runat="server" />
		<w:SearchRange ID="srCompDate" Caption="Completed" runat="server" />
	</w:GroupBox>
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="btnSearch" Text="Search" Rule="PerformSearch" runat="server" />
	</w:NavigationBar>
	<w:Grid ID="gLookupInsp" Bind="SearchResults" KeyColumn="gcInspKey" SelectRule="OnOpenInspection" DeleteRule="OnDeleteInspection" runat="server">
		<w:GridColumn ID="gcInspKey" Bind="InspectionNumber" Caption="Number" runat="server" />
		<w:GridColumn ID="gcType" Bind="InspectionType.Code" Caption="Type" runat="server" />
		<w:GridColumn ID="gcAsset" Bind="Asset.ID" Caption="Building" runat="server" />
		<w:GridColumn ID="gcDescription" Bind="Description" Caption="Description" runat="server" />
		<w:GridColumn ID="gcScheduled" Bind="ScheduleDate" Caption="Scheduled" runat="server" />
		<w:GridColumn ID="gcCompleted" Bind="CompletedDate" Caption="Completed" runat="server" />
	</w:Grid>
</w:SearchGridLayout>
