<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Welririx</title><link rel="stylesheet" href="site.css" /></head>
<body><form runat="server"></form></body>
</html>
