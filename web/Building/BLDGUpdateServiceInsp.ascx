<%@ Control Language="C#" Inherits="Welririx.AssetManagement.Building.BLDGUpdateServiceInsp" %>
<w:GroupBox ID="GroupBox1" Caption="Service Inspection" runat="server">
	<w:Label ID="ebInspKey" Caption="Number" Bind="ServiceInsp.InspectionNumber" runat="server" />
	<w:Label ID="inspTypeEditBox" Caption="Inspection Type" Bind="ServiceInsp.InspectionType.Code" runat="server" />
	<w:Label ID="lbAsset" Caption="Building" Bind="ServiceInsp.Asset.ID" runat="server" />
	<w:Label ID="lbComponent" Caption="Component" Bind="ServiceInsp.ComponentType" runat="server" />
	<w:EditBox ID="ebDescription" Caption="Description" Bind="ServiceInsp.Description" runat="server" />
	<w:EditBox ID="assetLengthEditBox" Caption="Length" Bind="ServiceInsp.Length" runat="server" />
	<w:DropDownBox ID="ddbLengthUOM" Caption="Unit" Bind="ServiceInsp.LengthUnit" Items="m,ft" runat="server" />
	<w:EditBox ID="assetWidthEditBox" Caption="Width" Bind="ServiceInsp.Width" runat="server" />
	<w:DropDownBox ID="ddbWidthUOM" Caption="Unit" Bind="ServiceInsp.WidthUnit" Items="m,ft" runat="server" />
	<w:Button ID="infoButton" Text="Instructions" Rule="OnInstructions" runat="server" />
	<w:Button ID="btnAddObservation" Text="Add Observation" Rule="OnAddObservation" runat="server" />
	<w:Button ID="btnSave" Text="Save" Rule="OnSaveInspection" runat="server" />
</w:GroupBox>
<w:TabPane ID="tpInspViewer" runat="server">
	<w:TabPage ID="tpInfo" Caption="Information" Method="SwapRule_Information" runat="server" />
	<w:TabPage ID="tpSafety" Caption="Safety" Method="SwapRule_Safety" runat="server" />
	<w:TabPage ID="tpAttach" Caption="Attachments" Method="SwapRule_Attachments" runat="server" />
	<w:TabPage ID="tpComments" Caption="Comments" Method="SwapRule_Comments" runat="server" />
	<w:TabPage ID="tpUsage" Caption="Usage" Method="SwapRule_Usage" runat="server" />
	<w:TabPage ID="tpSchedules" Caption="Schedules" Method="SwapRule_Schedules" runat="server" />
</w:TabPane>
