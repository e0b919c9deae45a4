<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:GroupBox ID="GroupBox2" Caption="Location" runat="server">
	<w:EditBox ID="EBArea" Caption="Area" Bind="Building.Area" runat="server" />
	<w:EditBox ID="EBSubArea" Caption="Sub Area" Bind="Building.SubArea" runat="server" />
	<w:EditBox ID="EBDistrict" Caption="District" Bind="Building.District" runat="server" />
	<w:EditBox ID="EBLocation" Caption="Location" Bind="Building.Location" runat="server" />
	<w:EditBox ID="EBMapNumber" Caption="Map Number" Bind="Building.MapNumber" runat="server" />
	<w:EditBox ID="EBParcel" Caption="Parcel" Bind="Building.Parcel" runat="server" />
	<w:EditBox ID="EBXCoordinate" Caption="X" Bind="Building.XCoordinate" runat="server" />
	<w:EditBox ID="EBYCoordinate" Caption="Y" Bind="Building.YCoordinate" runat="server" />
	<w:EditBox ID="EBZCoordinate" Caption="Z" Bind="Building.ZCoordinate" runat="server" />
</w:GroupBox>
