<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Label ID="lbCode" Caption="Code" Bind="InspType.Code" runat="server" />
<w:EditBox ID="ebDescription" Caption="Description" Bind="InspType.Description" runat="server" />
<w:HTMLComments ID="ebInstructions" Caption="Instructions" Bind="InspType.Instructions" runat="server" />
<w:Button ID="btnSave" Text="Save" Rule="OnSave" runat="server" />
<w:Button ID="btnCancel" Text="Cancel" Rule="CloseModalView" runat="server" />
