<%@ Page Language="C#" Inherits="Welririx.AssetManagement.Building.BLDGCreateServiceInspection" %>
<%@ Register TagPrefix="a" TagName="Observation" Src="../AssetManagement/InspObservationEntry.ascx" %>
<%@ Register TagPrefix="b" TagName="Schedules" Src="BLDGUpdateServiceInsp_Schedules.ascx" %>
<html>
<head><title>Create Service Inspection</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:GroupBox ID="InspTypeGroupBox" Caption="Inspection" runat="server">
		<w:EditBox ID="inspTypeEditBox" Caption="Inspection Type" Required="true" runat="server" />
		<w:Button ID="infoButton" Text="Instructions" Rule="OnInstructions" runat="server" />
		<w:EditBox ID="ebInspComponent" Caption="Component" Bind="ServiceInsp.ComponentType" runat="server" />
		<w:Button ID="btnInspComponent" Text="..." Source="ebInspComponent" Rule="OnCompTypeSearch" runat="server" />
		<w:EditBox ID="description" Caption="Description" Bind="ServiceInsp.Description" runat="server" />
		<w:EditBox ID="completedByEditBox" Caption="Completed By" Bind="ServiceInsp.CompletedBy" runat="server" />
		<w:EditBox ID="crewEditBox" Caption="Crew" Bind="ServiceInsp.Crew" runat="server" />
		<w:EditBox ID="crewLeaderEditBox" Caption="Crew Leader" Bind="ServiceInsp.CrewLeader" runat="server" />
		<w:EditBox ID="assetLengthEditBox" Caption="Length" Bind="ServiceInsp.Length" runat="server" />
		<w:DropDownBox ID="ddbLengthUOM" Caption="Unit" Bind="ServiceInsp.LengthUnit" Items="m,ft" runat="server" />
		<w:EditBox ID="assetWidthEditBox" Caption="Width" Bind="ServiceInsp.Width" runat="server" />
		<w:DropDownBox ID="ddbWidthUOM" Caption="Unit" Bind="ServiceInsp.WidthUnit" Items="m,ft" runat="server" />
		<w:EditBox ID="ebPlanKey" Caption="Plan Key" Bind="ServiceInsp.PlanKey" runat="server" />
		<w:EditBox ID="ebServiceRequest" Caption="Service Request" Bind="ServiceInsp.ServiceRequest" runat="server" />
	</w:GroupBox>
	<b:Schedules ID="ucSchedules" runat="server" />
	<w:GroupBox ID="CommentGroupBox" Caption="Comments" runat="server">
		<w:HTMLComments ID="HTMLComments1" Bind="ServiceInsp.Comments" runat="server" />
	</w:GroupBox>
	<w:Grid ID="gSampleUnits" Caption="Sample Units" Bind="ServiceInsp.SampleUnits" KeyColumn="gridUnitNumber" Insert="true" runat="server">
		<w:GridColumn ID="gridUnitNumber" Bind="UnitNumber" Caption="Number" Required="true" runat="server" />
		<w:GridColumn ID="gridDesc" Bind="Description" Caption="Description" runat="server" />
		<w:GridColumn ID="gridLength" Bind="Length" Caption="Length" runat="server" />
		<w:GridColumn ID="gridWidth" Bind="Width" Caption="Width" runat="server" />
		<w:GridColumn ID="gridArea" Bind="Area" Caption="Area" runat="server" />
	</w:Grid>
	<w:Grid ID="gObservations" Caption="Observations" Bind="ServiceInsp.Observations" KeyColumn="gcObsCode" runat="server">
		<w:GridColumn ID="gcObsCode" Bind="TypeObservation.ObservationCode" Caption="Observation" runat="server" />
		<w:GridColumn ID="gcSevCode" Bind="Severity.SeverityCode" Caption="Severity" runat="server" />
		<w:GridColumn ID="gcCompType" Bind="ComponentType" Caption="Component" runat="server" />
		<w:GridColumn ID="gcComments" Bind="Comments" Caption="Comments" runat="server" />
	</w:Grid>
	<a:Observation ID="ucObservation" runat="server" />
	<w:Button ID="button2" Text="Add Observation" Rule="OnAddObservation" runat="server" />
	<w:NavigationBar ID="NavigationBar1" runat="server">
		<w:Button ID="saveButton" Text="Save" Rule="OnSaveInspection" runat="server" />
		<w:Button ID="closeButton" Text="Cancel" Rule="CloseModalView" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
