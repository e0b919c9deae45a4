<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Label ID="lbCode" Caption="Code" Bind="InspTypeObs.ObservationCode" runat="server" />
<w:EditBox ID="ebDescription" Caption="Description" Bind="InspTypeObs.Description" runat="server" />
<w:Button ID="btnSave" Text="Save" Rule="OnSave" runat="server" />
<w:Button ID="btnCancel" Text="Cancel" Rule="CloseModalView" runat="server" />
