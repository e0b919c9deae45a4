<%@ Page Language="C#" Inherits="Welririx.UI.Web.HomePage" %>
<html>
<head><title>Welririx</title><link rel="stylesheet" href="site.css" /></head>
<body>
	<h1>Welririx: buildings</h1>
	<p class="message"><%= Server.HtmlEncode(Request.QueryString["msg"] ?? "") %></p>
	<ul>
		<li><a href="Default.aspx?start=Welririx.AssetManagement.Building.BuildingAssetApplet">Create Building</a></li>
		<li><a href="Default.aspx?start=Welririx.AssetManagement.Building.LookupBuildingAsset">Look up Buildings</a></li>
		<li><a href="Default.aspx?start=Welririx.AssetManagement.Building.BLDGInspectionTypeApplet">Building Inspection Types</a></li>
		<li><a href="Default.aspx?start=Welririx.AssetManagement.Building.BLDGLookupServiceInspApplet">Look up Building Inspections</a></li>
	</ul>
</body>
</html>
