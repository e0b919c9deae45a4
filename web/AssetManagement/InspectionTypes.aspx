<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Inspection Types</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:Grid ID="gTypes" Caption="Inspection Types" Bind="InspTypes" KeyColumn="gcTypeKey" SelectRule="OnSelectType" runat="server">
		<w:GridColumn ID="gcTypeKey" Bind="InspectionType" Hidden="true" runat="server" />
		<w:GridColumn ID="gcCode" Bind="Code" Caption="Code" runat="server" />
		<w:GridColumn ID="gcDescription" Bind="Description" Caption="Description" runat="server" />
	</w:Grid>
	<w:Label ID="lbType" Caption="Selected type" Bind="ServiceInspType.Code" runat="server" />
	<w:NavigationBar ID="nbType" runat="server">
		<w:Button ID="btnTypes" Text="New Type" Rule="OnOpen" Argument="m_APP_SERVINSPINFO" runat="server" />
		<w:Button ID="btnType" Text="Edit Type" Rule="OnOpen" Argument="m_APP_SERVINSPTYPEINFO" runat="server" />
		<w:Button ID="btnIndexes" Text="Indexes" Rule="OnOpen" Argument="m_APP_SERVINSPTYPENDXINFO" runat="server" />
		<w:Button ID="btnDetails" Text="Details" Rule="OnOpen" Argument="m_APP_SERVINSPTYPEDETAIL" runat="server" />
		<w:Button ID="btnObservations" Text="Observations" Rule="OnOpen" Argument="m_APP_SERVINSPTYPEOBSINFO" runat="server" />
		<w:Button ID="btnComponents" Text="Component Types" Rule="OnOpen" Argument="m_APP_SERVINSPTYPECOMPINFO" runat="server" />
	</w:NavigationBar>
	<w:Grid ID="gObservations" Caption="Observations" Bind="ServiceInspType.Observations" KeyColumn="gcObsKey" SelectRule="OnSelectObservation" runat="server">
		<w:GridColumn ID="gcObsKey" Bind="ObservationKey" Hidden="true" runat="server" />
		<w:GridColumn ID="gcObsCode" Bind="ObservationCode" Caption="Code" runat="server" />
		<w:GridColumn ID="gcObsDescription" Bind="Description" Caption="Description" runat="server" />
		<w:GridColumn ID="gcObsDetail" Bind="Detail.DetailCode" Caption="Detail" runat="server" />
	</w:Grid>
	<w:Label ID="lbObservation" Caption="Selected observation" Bind="ServInspTypeObs.ObservationCode" runat="server" />
	<w:NavigationBar ID="nbObservation" runat="server">
		<w:Button ID="btnObservation" Text="Edit Observation" Rule="OnOpen" Argument="m_APP_SERVINSPTYPEOBSDETAIL" runat="server" />
		<w:Button ID="btnSeverities" Text="Severities" Rule="OnOpen" Argument="m_APP_SERVINSPTYPESEVINFO" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
