<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Grid ID="gRecords" Bind="InspTypeObservations" KeyColumn="gcObsCode" Insert="true" DeleteRule="OnDeleteRecord" UpdateRule="OnObservationDetail" UpdateText="Detail" runat="server">
	<w:GridColumn ID="gcObsCode" Bind="ObservationCode" Caption="Code" Required="true" runat="server" />
	<w:GridColumn ID="gcDescription" Bind="Description" Caption="Description" runat="server" />
	<w:GridColumn ID="gcDetail" Bind="Detail.DetailCode" Caption="Detail" ReadOnly="true" runat="server" />
</w:Grid>
<w:Button ID="btnSave" Text="Save" Rule="OnSave" runat="server" />
<w:Button ID="btnCancel" Text="Cancel" Rule="CloseModalView" runat="server" />
