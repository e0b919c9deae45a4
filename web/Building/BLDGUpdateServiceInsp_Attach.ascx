<%@ Control Language="C#" Inherits="Welririx.AssetManagement.Building.BLDGUpdateServiceInsp_Attach" %>
<w:AttachmentsCtl ID="AttachmentsCtl1" Bind="ServiceInsp" runat="server" />
