<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gIndexes" Caption="Indexes" Bind="ServiceInsp.IndexHistories" KeyColumn="gcIndexCode" runat="server">
	<w:GridColumn ID="gcIndexCode" Bind="Index.Code" Caption="Index" runat="server" />
	<w:GridColumn ID="gcIndexDesc" Bind="Index.Description" Caption="Description" runat="server" />
	<w:GridColumn ID="gcIndexValue" Bind="Value" Caption="Value" Editable="true" runat="server" />
</w:Grid>
<w:Grid ID="gObservations" Caption="Observations" Bind="ServiceInsp.Observations" KeyColumn="gcObsKey" runat="server">
	<w:GridColumn ID="gcObsKey" Bind="InspectionObservationKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcObsCode" Bind="TypeObservation.ObservationCode" Caption="Observation" runat="server" />
	<w:GridColumn ID="gcSevCode" Bind="Severity.SeverityCode" Caption="Severity" runat="server" />
	<w:GridColumn ID="gcCompType" Bind="ComponentType" Caption="Component" runat="server" />
	<w:GridColumn ID="gcComments" Bind="Comments" Caption="Comments" runat="server" />
</w:Grid>
<w:Grid ID="gSampleUnits" Caption="Sample Units" Bind="ServiceInsp.SampleUnits" KeyColumn="gcSampleKey" runat="server">
	<w:GridColumn ID="gcSampleKey" Bind="SampleKey" Hidden="true" runat="server" />
	<w:GridColumn ID="gcUnitNumber" Bind="UnitNumber" Caption="Number" runat="server" />
	<w:GridColumn ID="gcDesc" Bind="Description" Caption="Description" runat="server" />
	<w:GridColumn ID="gcLength" Bind="Length" Caption="Length" runat="server" />
	<w:GridColumn ID="gcWidth" Bind="Width" Caption="Width" runat="server" />
	<w:GridColumn ID="gcArea" Bind="Area" Caption="Area" runat="server" />
</w:Grid>
