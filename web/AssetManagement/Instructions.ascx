<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Label ID="lbCode" Caption="Inspection Type" Bind="InspType.Code" runat="server" />
<w:Label ID="lbDescription" Caption="Description" Bind="InspType.Description" runat="server" />
<w:Label ID="lbInstructions" Caption="Instructions" Bind="InspType.Instructions" runat="server" />
<w:Button ID="btnClose" Text="Close" Rule="CloseModalView" runat="server" />
