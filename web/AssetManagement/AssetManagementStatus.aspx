<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Asset added</title><link rel="stylesheet" href="../site.css" /></head>
<body><form runat="server">
	<w:Label ID="lbMessage" runat="server" />
	<w:Label ID="lbID" Caption="ID" runat="server" />
	<w:Button ID="btnOpen" Text="Open InfoViewer" Rule="OnOpenInfoViewer" runat="server" />
</form></body>
</html>
