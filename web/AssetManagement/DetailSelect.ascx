<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:EditBox ID="ebDetailCode" Caption="Detail Code" Bind="BLDGServiceInspectionDetail.DetailCode" runat="server" />
<w:EditBox ID="ebDescription" Caption="Description" Bind="BLDGServiceInspectionDetail.Description" runat="server" />
<w:Button ID="btnSearch" Text="Search" Rule="PerformSearch" runat="server" />
<w:Grid ID="gResults" Bind="SearchResults" KeyColumn="gcKey" SelectRule="OnSelect" runat="server">
	<w:GridColumn ID="gcKey" Bind="DetailKey" Caption="Key" Hidden="true" runat="server" />
	<w:GridColumn ID="gcCode" Bind="DetailCode" Caption="Detail Code" runat="server" />
	<w:GridColumn ID="gcDescription" Bind="Description" Caption="Description" runat="server" />
</w:Grid>
<w:Button ID="btnCancel" Text="Cancel" Rule="OnCancel" runat="server" />
