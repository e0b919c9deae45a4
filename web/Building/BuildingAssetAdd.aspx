<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Create Building</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:Label ID="lbUnitID" Caption="Building ID" Bind="Building.ID" runat="server" />
	<w:Label ID="lbDescription" Caption="Description" Bind="Building.Description" runat="server" />
	<w:NavigationBar ID="NBAddAsset" runat="server">
		<w:Button ID="btnPrevious" Text="Previous" Rule="OnPreviousToCreateAsset" runat="server" />
		<w:Button ID="btnFinish" Text="Finish" Rule="FinishRule" runat="server" />
	</w:NavigationBar>
</form></body>
</html>
