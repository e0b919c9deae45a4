<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:GroupBox ID="gbObservation" Caption="Observation" runat="server">
	<w:EditBox ID="ebObservation" Caption="Observation" runat="server" />
	<w:Button ID="btnObsSearch" Text="..." Source="ebObservation" Rule="OnObsSearch" runat="server" />
	<w:EditBox ID="ebSeverity" Caption="Severity" runat="server" />
	<w:Button ID="btnSevSearch" Text="..." Source="ebSeverity" Rule="OnSevSearch" runat="server" />
	<w:EditBox ID="ebComponentType" Caption="Component Type" Bind="ServiceInspObservation.ComponentType" runat="server" />
	<w:Button ID="btnCompSearch" Text="..." Source="ebComponentType" Rule="OnCompTypeSearch" runat="server" />
	<w:EditBox ID="ebObsComments" Caption="Comments" Bind="ServiceInspObservation.Comments" runat="server" />
</w:GroupBox>
